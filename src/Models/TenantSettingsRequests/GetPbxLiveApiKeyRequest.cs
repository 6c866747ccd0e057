/*
 * Carries only an optional tenant code for fetching a PbxLive API key.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class GetPbxLiveApiKeyRequest
{
    [DataMember(Order = 1)] public string? TenantCode { get; set; }
}
