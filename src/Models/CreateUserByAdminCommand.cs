/*
 * Wraps a list of UserBasicData entries so several users travel in one message.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using CYVITIX.Uam.Contract.Models.Data;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class CreateUserByAdminCommand
{
    [DataMember(Order = 1)]
    public List<UserBasicData> Users { get; set; }
}
