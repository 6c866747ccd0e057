/*
 * Holds a tenant's subscription with a payment provider; the remote customer, subscription and
 * payment method ids start empty, and IsActive starts null.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

[DataContract]
public class SubscriptionSettingsData
{
    [DataMember(Order = 1)]
    public string RemoteCustomerId { get; set; } = string.Empty;

    /// <summary>
    /// PaymentProvider is not nullable, so when unset it holds the enum's zero value.
    /// </summary>
    [DataMember(Order = 2)]
    public PaymentProvider PaymentProvider { get; set; }

    [DataMember(Order = 3)]
    public string RemoteSubscriptionId { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string PaymentMethodId { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public bool? IsActive { get; set; }
}
