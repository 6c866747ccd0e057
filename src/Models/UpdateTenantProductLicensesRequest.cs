/*
 * Updates a tenant's enabled product features and purchased counts; both lists start empty, so a
 * new instance has no null collections.
 */
using System.Runtime.Serialization;
using CYVITIX.Uam.Contract.Models.Data;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateTenantProductLicensesRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public List<string> EnabledFeatures { get; set; } = new();

    [DataMember(Order = 3)]
    public List<LicenseCountData> Purchased { get; set; } = new();
}
