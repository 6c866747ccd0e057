/*
 * Sets a tenant's CRM link: a remote id, the CRM type as a string, an instance URL, a production
 * flag and a fallback user id. Every string starts empty on a new instance, and IsProduction
 * defaults to false.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateTenantCrmDetailsRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string RemoteId { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string CrmType { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string InstanceUrl { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public bool IsProduction { get; set; }

    [DataMember(Order = 6)]
    public string CrmFallbackUserId { get; set; } = string.Empty;
}
