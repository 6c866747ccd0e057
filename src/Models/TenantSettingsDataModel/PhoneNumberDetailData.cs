/*
 * Carries the same number, allocation type and phone type as PhoneNumberData, but without an Id
 * and with every field nullable.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class PhoneNumberDetailData
    {
        [DataMember(Order = 1)]
        public string? AllocationType { get; set; }

        [DataMember(Order = 2)]
        public string? PhoneNumber { get; set; }

        [DataMember(Order = 3)]
        public string? PhoneType { get; set; }
    }
}
