/*
 * Carries one user id string naming the user to fetch.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class GetUserRequest
{
    [DataMember(Order = 1)]
    public string UserId { get; set; }
}
