/*
 * Two contracts for moving a phone number between tenants: the request names the source and
 * destination tenant codes plus the number's SID and number. The result echoes the number and SID
 * and reports a webhook status string, whether the source and destination rows changed, and any
 * warnings.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class TransferTwilioNumberUamRequest
{
    [DataMember(Order = 1)] public string SourceTenantCode { get; set; } = string.Empty;
    [DataMember(Order = 2)] public string DestinationTenantCode { get; set; } = string.Empty;
    [DataMember(Order = 3)] public string NumberSid { get; set; } = string.Empty;
    [DataMember(Order = 4)] public string PhoneNumber { get; set; } = string.Empty;
}

[DataContract]
public class TwilioNumberTransferResult
{
    [DataMember(Order = 1)] public string PhoneNumber { get; set; } = string.Empty;
    [DataMember(Order = 2)] public string NumberSid { get; set; } = string.Empty;
    [DataMember(Order = 3)] public string WebhookStatus { get; set; } = string.Empty;
    [DataMember(Order = 4)] public bool SourceRowRemoved { get; set; }
    [DataMember(Order = 5)] public bool DestinationRowAdded { get; set; }
    /// <summary>
    /// Starts as an empty list, so warnings can be added without a null check.
    /// </summary>
    [DataMember(Order = 6)] public List<string> Warnings { get; set; } = new();
}
