/*
 * Adds the tenant code and phone number id that pick the row to change, both empty strings by
 * default, ahead of the same optional update fields as the request. Those fields therefore sit two
 * places later in member order, ending with the phone number at 8.
 */
using PhoneNumberUsageType = CYVITIX.Service.Datastore.Postgres.Constants.PhoneNumberUsageType;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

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

    /// <summary>
    /// No initializer, so this stays null unless set, unlike TenantCode and PhoneNumberId.
    /// </summary>
    [DataMember(Order = 8)]
    public string PhoneNumber { get; set; }
}
