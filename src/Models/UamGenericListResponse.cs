/*
 * Wraps either an array result or an error as a list response. The data constructor sets IsError
 * false. The error constructor sets an empty array and IsError true. The protected constructor
 * sets only an empty array and leaves IsError null.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UamGenericListResponse<T> : GrpcListResponse<T>
{
    public UamGenericListResponse(T[] data)
    {
        Data = data;
        IsError = false;
    }

    public UamGenericListResponse(GrpcError error)
    {
        Error = error;
        // In the error case Data is an empty array rather than null, so it can be enumerated
        // without a null check.
        Data = Array.Empty<T>();
        IsError = true;
    }

    protected UamGenericListResponse()
    {
        Data = Array.Empty<T>();
    }

    /// <summary>
    /// JsonIgnore drops Error from System.Text.Json output, while DataMember keeps it in contract
    /// serialization.
    /// </summary>
    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError Error { get; set; }

    [DataMember(Order = 2)]
    public override T[] Data { get; set; }

    [DataMember(Order = 3)]
    public int? TotalItems { get; set; }

    [DataMember(Order = 4)]
    public Pagination Pagination { get; set; }

    [DataMember(Order = 5)]
    public bool? IsError { get; set; }
}
