/*
 * Single-value counterpart of the list wrapper. The data constructor sets IsError false, the error
 * constructor sets IsError true and leaves Data at its type default, and the protected constructor
 * sets nothing.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UamGenericResponse<T> : GrpcDataResponse<T>
{
    public UamGenericResponse(T data)
    {
        Data = data;
        IsError = false;
    }

    public UamGenericResponse(GrpcError error)
    {
        Error = error;
        IsError = true;
    }

    protected UamGenericResponse()
    {
    }

    /// <summary>
    /// JsonIgnore keeps Error out of System.Text.Json output, but it stays a contract member.
    /// </summary>
    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError Error { get; set; }

    [DataMember(Order = 2)]
    public override T Data { get; set; }

    [DataMember(Order = 3)]
    public bool? IsError { get; set; }
}
