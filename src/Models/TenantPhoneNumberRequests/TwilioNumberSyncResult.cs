/*
 * Describes the outcome of setting a tenant's Twilio numbers against stored ones. Each
 * TwilioNumberSyncItem holds one number with its sync status, Twilio-side details (SID, friendly
 * name, voice and SMS flags, webhook status and voice URL) and stored details (database id,
 * allocation, usage and phone type). TwilioNumberSyncResult gathers the items with a separate
 * count for each side.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class TwilioNumberSyncItem
{
    [DataMember(Order = 1)]
    public string PhoneNumber { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string SyncStatus { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string? TwilioSid { get; set; }

    [DataMember(Order = 4)]
    public string? FriendlyName { get; set; }

    [DataMember(Order = 5)]
    public bool Voice { get; set; }

    [DataMember(Order = 6)]
    public bool Sms { get; set; }

    [DataMember(Order = 7)]
    public string? WebhookStatus { get; set; }

    [DataMember(Order = 8)]
    public string? VoiceUrl { get; set; }

    [DataMember(Order = 9)]
    public string? DbId { get; set; }

    [DataMember(Order = 10)]
    public string? AllocationType { get; set; }

    [DataMember(Order = 11)]
    public bool? IsUsed { get; set; }

    [DataMember(Order = 12)]
    public string? UsedByType { get; set; }

    [DataMember(Order = 13)]
    public string? PhoneType { get; set; }
}

[DataContract]
public class TwilioNumberSyncResult
{
    /// <summary>
    /// Starts as an empty list, so code building a result can add items without first checking for
    /// null.
    /// </summary>
    [DataMember(Order = 1)]
    public List<TwilioNumberSyncItem> Items { get; set; } = new();

    [DataMember(Order = 2)]
    public int TwilioCount { get; set; }

    [DataMember(Order = 3)]
    public int DbCount { get; set; }
}
