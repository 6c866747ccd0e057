/*
 * Lists phone numbers to delete as plain strings, without a tenant code.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class DeleteTenantPhoneNumbersRequest
{
    [DataMember(Order = 1)]
    public string[]? PhoneNumbers { get; set; }
}
