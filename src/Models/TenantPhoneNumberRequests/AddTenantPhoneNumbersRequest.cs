/*
 * Carries a batch of phone-number details to add, without a tenant code; the command type adds
 * one.
 */
using System.Runtime.Serialization;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class AddTenantPhoneNumbersRequest
{
    [DataMember(Order = 1)]
    public PhoneNumberDetailData[]? PhoneNumbers { get; set; }
}
