/*
 * Names by tenant code the tenant whose product licenses are fetched; the code defaults to an
 * empty string.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class GetTenantProductLicensesRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;
}
