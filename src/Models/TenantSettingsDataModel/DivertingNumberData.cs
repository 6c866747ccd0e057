/*
 * Describes one diverting number; unlike sibling models, Id starts empty rather than as a
 * generated GUID, and IsActive starts null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class DivertingNumberData
    {
        [DataMember(Order = 1)]
        public string Id { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string Number { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public bool? IsActive { get; set; }
    }
}
