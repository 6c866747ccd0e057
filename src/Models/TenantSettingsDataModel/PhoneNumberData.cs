/*
 * Describes one phone number with allocation and phone type as free strings; Id defaults to a new
 * GUID per instance and Number to empty.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class PhoneNumberData
    {
        [DataMember(Order = 1)]
        public string Id { get; set; } = $"{Guid.NewGuid()}";

        [DataMember(Order = 2)]
        public string Number { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public string? AllocationType { get; set; }

        [DataMember(Order = 4)]
        public string? PhoneType { get; set; }
    }
}
