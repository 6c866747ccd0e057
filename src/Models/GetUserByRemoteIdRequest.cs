/*
 * Looks up a user by a single remote id string.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class GetUserByRemoteIdRequest
{
    [DataMember(Order = 1)]
    public string RemoteId { get; set; }
}
