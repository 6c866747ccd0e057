/*
 * Adds the tenant code and phone number id, both empty strings by default, ahead of the same
 * optional update fields, which move to member orders 3 through 7. Unlike the same-named command
 * in the other namespace, it carries no phone number field.
 */
using PhoneNumberUsageType = CYVITIX.Service.Datastore.Postgres.Constants.PhoneNumberUsageType;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateTenantPhoneNumberRequestCommand
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;
    [DataMember(Order = 2)]
    public string PhoneNumberId { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string? AllocationType { get; set; }

    [DataMember(Order = 4)]
    public string? PhoneType { get; set; }

    [DataMember(Order = 5)]
    public bool? IsUsed { get; set; }

    [DataMember(Order = 6)]
    public string? UsedById { get; set; }

    [DataMember(Order = 7)]
    public PhoneNumberUsageType? UsedByType { get; set; }
}
