/*
 * Names a tenant and one phone number id, both empty strings by default, to delete that number.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class DeleteTenantPhoneNumberByIdRequestCommand
{
    [DataMember(Order = 1)] public string TenantCode { get; set; } = string.Empty;
    [DataMember(Order = 2)] public string PhoneNumberId { get; set; } = string.Empty;
}
