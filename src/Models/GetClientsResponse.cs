/*
 * Returns one page of client records with a total count and pagination. Error overrides the
 * GrpcResponse member and takes Order 4 after the data members.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class GetClientsResponse : GrpcResponse
{
    [DataMember(Order = 1)]
    public List<ClientData> Clients { get; set; }

    [DataMember(Order = 2)]
    public int? TotalItems { get; set; }

    [DataMember(Order = 3)]
    public Pagination Pagination { get; set; }

    [DataMember(Order = 4)]
    public override GrpcError Error { get; set; }
}
