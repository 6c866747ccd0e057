/*
 * Updates the permissions tied to a license type, sent as a list of permission entries; the list
 * has no default and may be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Uam.Contract.Models.Data;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateRolePermissionRequest
{
    [DataMember(Order = 1)]
    public string LicenseType { get; set; }

    [DataMember(Order = 2)]
    public List<UserPermissionData> PermissionRequests { get; set; }
}
