/*
 * Describes a bookmark tag with a colour and an archive flag; Tag and Colour start as empty
 * strings, Archived as null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class BookmarkData
    {
        [DataMember(Order = 1)]
        public string? Tag { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string? Colour { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public bool? Archived { get; set; }
    }
}
