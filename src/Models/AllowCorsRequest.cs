/*
 * Carries a list of URL strings in a data contract with a single member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class AllowCorsRequest
{
    [DataMember(Order = 1)]
    public List<string> Urls { get; set; }
}
