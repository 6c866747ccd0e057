/*
 * Holds count, offset and limit as nullable integers, so each may be absent rather than zero.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class Pagination
{
    [DataMember(Order = 1)]
    public int? Count { get; set; }

    [DataMember(Order = 2)]
    public int? Offset { get; set; }

    [DataMember(Order = 3)]
    public int? Limit { get; set; }
}
