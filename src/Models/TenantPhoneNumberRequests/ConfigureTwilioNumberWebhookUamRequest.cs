/*
 * Defines a request to configure the voice webhook of one Twilio number, named by its number SID,
 * for a tenant. It also defines a result that reports the number, its webhook status and the voice
 * URL now set, next to the previous voice URL and previous voice application SID.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class ConfigureTwilioNumberWebhookUamRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string NumberSid { get; set; } = string.Empty;
}

[DataContract]
public class TwilioNumberWebhookResult
{
    [DataMember(Order = 1)]
    public string PhoneNumber { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string NumberSid { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string WebhookStatus { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string VoiceUrl { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string PreviousVoiceUrl { get; set; } = string.Empty;

    [DataMember(Order = 6)]
    public string PreviousVoiceApplicationSid { get; set; } = string.Empty;
}
