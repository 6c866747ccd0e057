/*
 * Pairs a tenant code with a nullable list of allowed country codes; null differs from an empty
 * list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateTenantCountryCodesRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public List<string>? AllowedCountryCodes { get; set; }
}
