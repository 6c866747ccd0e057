/*
 * Minimal tenant reference of id and name, as listed in TenantListResponse.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class TenantInfo
{
    [DataMember(Order = 1)]
    public string Id { get; set; }

    [DataMember(Order = 2)]
    public string Name { get; set; }
}
