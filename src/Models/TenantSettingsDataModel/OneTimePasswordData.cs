/*
 * Pairs a one-time code with its GenarationTime; both are nullable and start unset.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class OneTimePasswordData
    {
        [DataMember(Order = 1)]
        public string? Code { get; set; }

        [DataMember(Order = 2)]
        public DateTime? GenarationTime { get; set; }
    }
}
