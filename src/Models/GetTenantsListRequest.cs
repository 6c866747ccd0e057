/*
 * Holds the paging, filter and sort settings for a tenant list query.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class GetTenantsListRequest
{
    /// <summary>
    /// Page size defaults to 10; PageOffset defaults to 0.
    /// </summary>
    [DataMember(Order=1)]
    public int PageSize { get; set; } = 10;
    [DataMember(Order=2)]
    public int PageOffset { get; set; }
    [DataMember(Order=3)] 
    public string? SearchTerm { get; set; }
    [DataMember(Order=4)]
    public string? TenantCode { get; set; }
    [DataMember(Order=5)]
    public string? Name { get; set; }
    [DataMember(Order=6)]
    public bool? IsDeleted { get; set; }
    [DataMember(Order=7)]
    public DateTime? CreatedFrom { get; set; }
    [DataMember(Order=8)]
    public DateTime? CreatedTo { get; set; }
    /// <summary>
    /// With no sort given, the request asks for TenantCode in ascending order; unlike the optional
    /// filters, these two strings start with values rather than null.
    /// </summary>
    [DataMember(Order=9)]
    public string SortBy { get; set; } = "TenantCode";
    [DataMember(Order=10)]
    public string SortDirection { get; set; } = "ASC";
}
