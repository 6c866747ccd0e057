/*
 * Carries the SMS header update with a TenantCode added to name the target tenant.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateSmsHeaderRequestCommand
{
    [DataMember(Order = 1)] public string Id { get; set; }
    [DataMember(Order = 2)] public string TenantCode { get; set; }
    [DataMember(Order = 3)] public string SmsHeader { get; set; }
}
