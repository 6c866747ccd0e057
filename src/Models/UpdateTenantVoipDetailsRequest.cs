/*
 * Sets a tenant's VOIP provider, its account and application ids, region and auth token, and the
 * SupportRocketPbx flag. Every string defaults to empty and the flag to false.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateTenantVoipDetailsRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string VoipProvider { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string AppSid { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string RegionId { get; set; } = string.Empty;

    /// <summary>
    /// Holds a credential, so instances of this request should be kept out of logs.
    /// </summary>
    [DataMember(Order = 5)]
    public string AuthToken { get; set; } = string.Empty;

    [DataMember(Order = 6)]
    public string AccountSid { get; set; } = string.Empty;

    [DataMember(Order = 7)]
    public bool SupportRocketPbx { get; set; }
}
