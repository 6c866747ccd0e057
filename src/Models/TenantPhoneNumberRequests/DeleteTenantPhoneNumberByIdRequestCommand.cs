/*
 * Identifies a single phone number to delete by its id within a tenant; both members start as
 * empty strings rather than null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class DeleteTenantPhoneNumberByIdRequestCommand
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string PhoneNumberId { get; set; } = string.Empty;
}
