/*
 * Updates a tenant's purchased license counts along with its product enabled features and product
 * purchases.
 */
using System.Runtime.Serialization;
using CYVITIX.Uam.Contract.Models.Data;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateTenantLicensesRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    /// <summary>
    /// Only LicensePurchased starts as an empty list; ProductEnabledFeatures and ProductPurchased
    /// stay null unless sent.
    /// </summary>
    [DataMember(Order = 2)]
    public List<LicenseCountData> LicensePurchased { get; set; } = new();

    [DataMember(Order = 3)]
    public List<string> ProductEnabledFeatures { get; set; }

    [DataMember(Order = 4)]
    public List<LicenseCountData> ProductPurchased { get; set; }
}
