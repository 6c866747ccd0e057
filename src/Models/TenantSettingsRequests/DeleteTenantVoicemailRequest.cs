/*
 * Identifies a voicemail by its id, together with the tenant that owns it, so that it can be
 * deleted.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class DeleteTenantVoicemailRequest
{
    [DataMember(Order = 1)]
    public string VoicemailId { get; set; }

    [DataMember(Order = 2)]
    public string TenantId { get; set; }
}
