/*
 * Has the same shape as UpdateTenantSettingsRequest, but names its second member TenantSettings
 * rather than Tenant.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateTenantSettingsRequestCommand
{
    [DataMember(Order = 1)]
    public TenantCallSettingsRequest CallSettings { get; set; }

    [DataMember(Order = 2)]
    public TenantSettingsRequest TenantSettings { get; set; }
}
