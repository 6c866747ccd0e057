/*
 * Names the phone number to release by its value, not its id, together with the tenant it belongs
 * to.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class ReleasePhoneNumberRequest
{
    [DataMember(Order = 1)]
    public string? PhoneNumber { get; set; }

    [DataMember(Order = 2)]
    public string? TenantCode { get; set; }
}
