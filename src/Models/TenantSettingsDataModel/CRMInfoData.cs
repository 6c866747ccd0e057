/*
 * Holds a tenant's CRM link: remote id, enable flag, CRM type, instance URL, fallback customer
 * account, package details and a further list of CRM types named OtherAuthOptions.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class CRMInfoData
    {
        [DataMember(Order = 1)]
        public string? RemoteId { get; set; }

        [DataMember(Order = 2)]
        public bool? CRMEnabled { get; set; }

        [DataMember(Order = 3)]
        public CRMType? CRMType { get; set; }

        [DataMember(Order = 4)]
        public string? InstanceUrl { get ; set; }

        [DataMember(Order = 5)]
        public string? FallbackCustomerAccountId { get; set; }

        [DataMember(Order = 6)]
        public bool? IsPackage { get; set; }

        [DataMember(Order = 7)]
        public string? PackageVersion { get; set; }

        /// <summary>
        /// IsProduction is the only flag with a default, true; the other nullable members start
        /// null.
        /// </summary>
        [DataMember(Order = 8)]
        public bool? IsProduction { get; set; } = true;

        [DataMember(Order = 9)]
        public bool? IsNonRPUserAllowed { get; set; }

        [DataMember(Order = 10)]
        public List<CRMType>? OtherAuthOptions { get ; set ; }
    }
}
