/*
 * Serializable data contract holding an enabled flag, sync status, tenant identifier, provider,
 * sync error text and optional sync time, with members serialized in the fixed order given.
 */
using System;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class PbxTenantDetailsData
    {
        [DataMember(Order = 1)] 
        public bool Enabled { get; set; }
        [DataMember(Order = 2)] 
        public bool IsSynced { get; set; }
        [DataMember(Order = 3)]
        public string PbxTenantId { get; set; }
        [DataMember(Order = 4)]
        public string Provider { get; set; }
        [DataMember(Order = 5)]
        public string SyncError { get; set; }
        /// <summary>
        /// Nullable, so a missing sync time stays null instead of a default date.
        /// </summary>
        [DataMember(Order = 6)]
        public DateTime? SyncedAt { get; set; }
    }
}
