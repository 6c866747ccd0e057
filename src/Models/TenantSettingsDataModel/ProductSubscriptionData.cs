/*
 * Links one product plan to a remote subscription item with a nullable quantity; Id is a new GUID
 * per instance and both other ids start empty.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class ProductSubscriptionData
    {
        [DataMember(Order = 1)]
        public string Id { get; set; } = $"{Guid.NewGuid()}";

        [DataMember(Order = 2)]
        public string ProductPlanId { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public string RemoteSubscriptionItemId { get; set; } = string.Empty;

        [DataMember(Order = 4)]
        public int? Quantity { get; set; }
    }
}
