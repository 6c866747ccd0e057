/*
 * Pairs a tenant id with the voicemail id that should be set as that tenant's active one.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class SetActiveVoicemailTenantRequest
{
    [DataMember(Order = 1)]
    public string TenantId { get; set; }

    [DataMember(Order = 2)]
    public string VoicemailId { get; set; }
}
