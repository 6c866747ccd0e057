/*
 * Looks up a tenant's settings by its tenant code.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class GetTenantSettingsRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; }
}
