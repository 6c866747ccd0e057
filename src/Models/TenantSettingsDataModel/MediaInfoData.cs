/*
 * Points to a stored media file by location and file name; Location carries the
 * AttachSharedAccessToken attribute, FileName does not.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Attributes;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class MediaInfoData
    {
        [DataMember(Order = 1)]
        [AttachSharedAccessToken]
        public string Location { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string FileName { get; set; } = string.Empty;
    }
}
