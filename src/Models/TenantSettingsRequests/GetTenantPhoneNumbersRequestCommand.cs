/*
 * Filters and pages one tenant's phone numbers: optional allocation type, use flag, search term
 * and exact number narrow the list, while the sort and paging fields carry defaults.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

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

    /// <summary>
    /// Sorting defaults to PhoneNumber in ascending order.
    /// </summary>
    [DataMember(Order = 6)] 
    public string? SortBy { get; set; } = "PhoneNumber";

    [DataMember(Order = 7)] 
    public string? SortDirection { get; set; } = "ASC";

    /// <summary>
    /// Defaults to 100 items per page, starting at offset 0.
    /// </summary>
    [DataMember(Order = 8)] 
    public int PageSize { get; set; } = 100;

    [DataMember(Order = 9)]
    public int PageOffset { get; set; } = 0;
}
