/*
 * Carries an optional tenant code, key id and API key value; all three are nullable with no
 * defaults.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class SetPbxLiveApiKeyRequest
{
    [DataMember(Order = 1)] public string? TenantCode { get; set; }
    [DataMember(Order = 2)] public string? KeyId { get; set; }
    [DataMember(Order = 3)] public string? ApiKey { get; set; }
}
