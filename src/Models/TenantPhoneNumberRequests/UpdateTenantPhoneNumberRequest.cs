/*
 * Carries optional changes to a tenant phone number's allocation type, phone type, use flag and
 * user, plus the number itself; every field but the number is nullable.
 */
using System.Runtime.Serialization;
using PhoneNumberUsageType = CYVITIX.Service.Datastore.Postgres.Constants.PhoneNumberUsageType;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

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

    /// <summary>
    /// Has no initializer, unlike the string fields of the command types, so it stays null until a
    /// caller or deserializer sets it.
    /// </summary>
    [DataMember(Order = 6)]
    public string PhoneNumber { get; set; }
}
