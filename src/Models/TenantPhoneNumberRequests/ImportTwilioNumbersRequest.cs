/*
 * Names one tenant and the phone numbers to import for it; the array defaults to empty rather than
 * null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

[DataContract]
public class ImportTwilioNumbersRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string[] PhoneNumbers { get; set; } = Array.Empty<string>();
}
