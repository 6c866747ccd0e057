/*
 * Carries the same optional update fields as the phone number request in the other namespace, but
 * without the phone number itself; each field is nullable.
 */
using System.Runtime.Serialization;
using PhoneNumberUsageType = CYVITIX.Service.Datastore.Postgres.Constants.PhoneNumberUsageType;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateTenantPhoneNumberRequest
{
    [DataMember(Order = 1)]
    public string? AllocationType { get; set; }

    [DataMember(Order = 2)]
    public string? PhoneType { get; set; }

    [DataMember(Order = 3)]
    public bool? IsUsed { get; set; }

    [DataMember(Order = 4)]
    public string? UsedById { get; set; }

    [DataMember(Order = 5)]
    public PhoneNumberUsageType? UsedByType { get; set; }
}
