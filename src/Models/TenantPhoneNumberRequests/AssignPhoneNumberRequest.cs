/*
 * Names one phone number by id, the tenant it belongs to, and the kind and id of the assignee it
 * should be linked to.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Constants;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class AssignPhoneNumberRequest
{
    [DataMember(Order = 1)]
    public string? PhoneNumberId { get; set; }

    /// <summary>
    /// A non-nullable enum, so an omitted value arrives as the enum's zero value.
    /// </summary>
    [DataMember(Order = 2)]
    public PhoneNumberUsageType AssigneeType { get; set; }

    [DataMember(Order = 3)]
    public string? AssigneeId { get; set; }

    [DataMember(Order = 4)]
    public string? TenantCode { get; set; }
}
