/*
 * Has the same paging, filter and sort shape as GetTenantsListRequest, with the same member orders
 * and defaults.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class TenantListRequest
{
    /// <summary>
    /// PageSize defaults to 10 and PageOffset to 0.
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
    /// The sort defaults to TenantCode ascending when the caller leaves it unset.
    /// </summary>
    [DataMember(Order=9)]
    public string SortBy { get; set; } = "TenantCode";
    [DataMember(Order=10)]
    public string SortDirection { get; set; } = "ASC";
}
