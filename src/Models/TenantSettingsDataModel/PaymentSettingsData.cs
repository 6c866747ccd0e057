/*
 * Records a stored payment method, with remote id, card type, last digits, country and expiry
 * month and year, keyed by a GUID Id that each new instance generates.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class PaymentSettingsData
    {
        [DataMember(Order = 1)]
        public string Id { get; set; } = $"{Guid.NewGuid()}";

        [DataMember(Order = 2)]
        public string? RemotePaymentMethodId { get; set; }

        [DataMember(Order = 3)]
        public string? CardType { get; set; }

        [DataMember(Order = 4)]
        public string? EndingDigits { get; set; }

        [DataMember(Order = 5)]
        public string? Country { get; set; }

        [DataMember(Order = 6)]
        public int? ExpireMonth { get; set; }

        [DataMember(Order = 7)]
        public int? ExpireYear { get; set; }

        /// <summary>
        /// IsDeleted is a nullable flag, so null and false are distinct values.
        /// </summary>
        [DataMember(Order = 8)]
        public bool? IsDeleted { get; set; }
    }
}
