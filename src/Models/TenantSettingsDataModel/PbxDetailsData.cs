/*
 * Holds a tenant's PBX link: tenant id, string-to-string maps for time groups, announcements and
 * flows, enable and sync status, provider and default caller id. PbxLiveApiKeyData is a separate
 * key id and key pair.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class PbxDetailsData
    {
        [DataMember(Order = 1)]
        public string? PbxTenantId { get; set; }

        [DataMember(Order = 2)]
        public Dictionary<string,string>? TimeGroups { get; set; }

        [DataMember(Order = 3)]
        public Dictionary<string,string>? Announcements { get; set; }

        [DataMember(Order = 4)]
        public Dictionary<string,string>? Flows { get; set; }

        [DataMember(Order = 5)]
        public bool Enabled { get; set; }

        /// <summary>
        /// IsSynced and Enabled are plain bools that start false; SyncedAt and SyncError are
        /// nullable and start null.
        /// </summary>
        [DataMember(Order = 6)]
        public bool IsSynced { get; set; }

        [DataMember(Order = 7)]
        public DateTime? SyncedAt { get; set; }

        [DataMember(Order = 8)]
        public string? SyncError { get; set; }

        [DataMember(Order = 9)]
        public string? Provider { get ; set ; }

        [DataMember(Order = 10)]
        public string? DefaultCallerId { get; set; }
    }

    [DataContract]
    public class PbxLiveApiKeyData
    {
        [DataMember(Order = 1)]
        public string? KeyId { get; set; }

        [DataMember(Order = 2)]
        public string? ApiKey { get; set; }
    }
}
