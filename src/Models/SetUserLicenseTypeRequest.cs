/*
 * Sends a list of license assignments to set on users; the list has no default and is null if
 * omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Uam.Contract.Models.Data;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class SetUserLicenseTypeRequest
{
    [DataMember(Order = 1)]
    public List<AssignedLicense> UserLicenseInfo { get; set; }
}
