/*
 * Describes a permission entry whose read and write flags are set independently of each other.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.Data;

[DataContract]
public class UserPermissionData
{
    [DataMember(Order = 1)]
    public string Description { get; set; }

    [DataMember(Order = 2)]
    public bool Read { get; set; }

    [DataMember(Order = 3)]
    public bool Write { get; set; }
}
