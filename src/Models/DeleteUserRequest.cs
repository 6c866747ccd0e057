/*
 * Lists the user ids to delete; the list starts null on a new instance.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class DeleteUserRequest
{
    [DataMember(Order = 1)]
    public List<string> UserIds { get; set; }
}
