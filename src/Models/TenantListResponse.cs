/*
 * Returns one page of tenant references (id and name) with a total count and pagination. Error
 * overrides the GrpcResponse member to take Order 4.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class TenantListResponse : GrpcResponse
{
    [DataMember(Order = 1)]
    public List<TenantInfo> Tenants { get; set; }

    [DataMember(Order = 2)]
    public int? TotalItems { get; set; }

    [DataMember(Order = 3)]
    public Pagination Pagination { get; set; }

    [DataMember(Order = 4)]
    public override GrpcError Error { get; set; }
}
