/*
 * Carries a tenant phone-number search with filters, a search term, sorting and paging. Unlike the
 * request type, it pages by PageSize and PageOffset. Objects built in code start sorted by
 * PhoneNumber ascending, with 100 rows per page from offset 0.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class GetTenantPhoneNumbersRequestCommand
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string? AllocationType { get; set; }

    [DataMember(Order = 3)]
    public bool? IsUsed { get; set; }

    [DataMember(Order = 4)]
    public string? SearchTerm { get; set; }

    [DataMember(Order = 5)]
    public string? PhoneNumber { get; set; }

    [DataMember(Order = 6)]
    public string SortBy { get; set; } = "PhoneNumber";

    [DataMember(Order = 7)]
    public string SortDirection { get; set; } = "ASC";

    [DataMember(Order = 8)]
    public int PageSize { get; set; } = 100;

    [DataMember(Order = 9)]
    public int PageOffset { get; set; } = 0;
}
