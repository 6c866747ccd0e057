/*
 * Carries the fields for creating a tenant's settings; every member is nullable, so a sender can
 * leave any of them unset.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class CreateTenantSettingsRequest
    {
        [DataMember(Order = 1)]
        public string? TenantCode { get; set; }

        [DataMember(Order = 2)]
        public bool? UploadCallRecord { get; set; }

        [DataMember(Order = 3)]
        public bool? UploadUnAnsweredCallRecord { get; set; }

        [DataMember(Order = 4)]
        public bool? CreateActivityRecord { get; set; }

        [DataMember(Order = 5)]
        public bool? RecordAllCalls { get; set; }

        [DataMember(Order = 6)]
        public bool? TranscribeAllCalls { get; set; }

        [DataMember(Order = 7)]
        public bool? ProvideContactScheduleWithContact { get; set; }

        /// <summary>
        /// BookmarkLength is a nullable int with no range check here.
        /// </summary>
        [DataMember(Order = 8)]
        public int? BookmarkLength { get; set; }

        [DataMember(Order = 9)]
        public string? DrameRixProductName { get; set; }

        [DataMember(Order = 10)]
        public string? PhoneNumber { get; set; }

        [DataMember(Order = 11)]
        public string? SmsHeader { get; set; }

        /// <summary>
        /// PhoneNumbers is an array of unnamed string pairs, read as Item1 and Item2; this type
        /// does not fix which element holds what.
        /// </summary>
        [DataMember(Order = 12)]
        public (string,string)[]? PhoneNumbers { get; set; }
    }
}
