/*
 * Holds two credit thresholds as exact decimals, defaulting to 5.00 for the warning and 10.00 for
 * disabling calls.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class CreditSettingsData
    {
        [DataMember(Order = 1)]
        public decimal? WarningThreshold { get; set; } = 5.00m;

        [DataMember(Order = 2)]
        public decimal? CallDisableThreshold { get; set; } = 10.00m;
    }
}
