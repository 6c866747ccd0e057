/*
 * Pairs call settings with general tenant settings in one update. Either part may be null when it
 * is not supplied.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateTenantSettingsRequest
{
    [DataMember(Order = 1)]
    public TenantCallSettingsRequest CallSettings { get; set; }

    [DataMember(Order = 2)]
    public TenantSettingsRequest Tenant { get; set; }
}
