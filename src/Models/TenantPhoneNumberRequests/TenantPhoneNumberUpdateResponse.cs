/*
 * Reports only whether a phone-number update succeeded, with no error detail.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class TenantPhoneNumberUpdateResponse
{
    [DataMember(Order = 1)]
    public bool IsSuccess { get; set; }
}
