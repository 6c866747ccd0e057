/*
 * Summarizes one tenant for list views: code, name, description, SMS header and voicemail flag,
 * then id and audit fields, then nested VOIP, license and CRM details. It is slimmer than
 * TenantDetailsData and sets no defaults, so every member starts as null when not sent.
 */
using System;
using System.Runtime.Serialization;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models
{
    [DataContract]
    public class TenantListItemData
    {
        [DataMember(Order = 1)]
        public string TenantCode { get; set; }

        [DataMember(Order = 2)]
        public string Name { get; set; }

        [DataMember(Order = 3)]
        public string Description { get; set; }

        [DataMember(Order = 4)]
        public string SmsHeader { get; set; }

        /// <summary>
        /// Nullable with no preset, unlike the false that TenantDetailsData starts with.
        /// </summary>
        [DataMember(Order = 5)]
        public bool? EnableVoicemail { get; set; }

        [DataMember(Order = 6)]
        public string Id { get; set; }

        [DataMember(Order = 7)]
        public DateTime? CreatedDate { get; set; }

        [DataMember(Order = 8)]
        public string CreatedBy { get; set; }

        [DataMember(Order = 9)]
        public DateTime? ModifiedDate { get; set; }

        [DataMember(Order = 10)]
        public string ModifiedBy { get; set; }

        [DataMember(Order = 11)]
        public bool? IsDeleted { get; set; }

        /// <summary>
        /// DeletedDateTime and IsDeleted are both nullable and set separately; nothing in this type
        /// keeps them consistent.
        /// </summary>
        [DataMember(Order = 12)]
        public DateTime? DeletedDateTime { get; set; }

        [DataMember(Order = 13)]
        public VOIPInfoData VoipInfo { get; set; }

        [DataMember(Order = 14)]
        public LicenseInfoData License { get; set; }

        [DataMember(Order = 15)]
        public CRMInfoData CRMInfo { get; set; }
    }
}
