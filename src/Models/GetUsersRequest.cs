/*
 * Requests a page of users by offset and size; both are zero when left unset.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class GetUsersRequest
{
    [DataMember(Order = 1)]
    public int PageOffset { get; set; }

    [DataMember(Order = 2)]
    public int PageSize { get; set; }
}
