/*
 * Pairs a tenant code with the same kind of phone-number detail array that the request type
 * carries, so the tenant travels inside the message itself.
 */
using System.Runtime.Serialization;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class AddTenantPhoneNumbersRequestCommand
{
    [DataMember(Order = 1)]
    public string? TenantCode { get; set; }

    [DataMember(Order = 2)]
    public PhoneNumberDetailData[]? PhoneNumbers { get; set; }
}
