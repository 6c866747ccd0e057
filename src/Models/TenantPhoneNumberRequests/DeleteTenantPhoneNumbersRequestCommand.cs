/*
 * Pairs a tenant code with the string phone numbers to delete; either may be null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class DeleteTenantPhoneNumbersRequestCommand
{
    [DataMember(Order = 1)]
    public string? TenantCode { get; set; }

    [DataMember(Order = 2)]
    public string[]? PhoneNumbers { get; set; }
}
