/*
 * Returns the tenant code and a nullable status flag, which stays null unless set.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateTenantResponse
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public Boolean? Status { get; set; }
}
