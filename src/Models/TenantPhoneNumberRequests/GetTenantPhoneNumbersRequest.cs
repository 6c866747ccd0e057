/*
 * Queries a tenant's phone numbers in a window given by Skip and Top, with optional filters for
 * usage, allocation type and client type. The nullable filters can be left unset.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class GetTenantPhoneNumbersRequest
{
    [DataMember(Order = 1)]
    public string? TenantCode { get; set; }

    [DataMember(Order = 2)]
    public int Skip { get; set; }

    [DataMember(Order = 3)]
    public int Top { get; set; }

    [DataMember(Order = 4)]
    public bool? IsUsed { get; set; }

    [DataMember(Order = 5)]
    public string? AllocationType { get; set; }

    [DataMember(Order = 6)]
    public string? ClientType { get; set; }
}
