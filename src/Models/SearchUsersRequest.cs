/*
 * Carries a user search query with its ordering and paging settings.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models
{
    [DataContract]
    public class SearchUsersRequest
    {
        [DataMember(Order = 1)]
        public string? Query { get; set; }
        [DataMember(Order = 2)]
        public string? OrderBy { get; set; }
        [DataMember(Order = 3)]
        public string? Order { get; set; }
        /// <summary>
        /// PageSize has no default here, so an omitted value arrives as 0.
        /// </summary>
        [DataMember(Order = 4)]
        public int PageSize { get; set; }
        [DataMember(Order = 5)]
        public int PageOffset { get; set; }
    }
}
