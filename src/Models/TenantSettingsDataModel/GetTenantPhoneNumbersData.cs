/*
 * Returns an array of phone number usage entries with a separate nullable count; both may be null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class GetTenantPhoneNumbersData
    {
        [DataMember(Order = 1)]
        public PhoneNumberUsageData[]? PhoneNumbers { get; set; }

        [DataMember(Order = 2)]
        public int? Count { get; set; }
    }
}
