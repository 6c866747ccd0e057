/*
 * Asks for a Twilio number sync for one tenant, named by its code.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class TwilioNumberSyncRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;
}
