/*
 * Names the tenant to delete by its code, which starts empty.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class DeleteTenantRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;
}
