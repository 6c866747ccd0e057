/*
 * Call-hold update bound from a form, with optional IFormFile audio; only code in this assembly
 * can set TenantCode.
 */
using System.Runtime.Serialization;

using Microsoft.AspNetCore.Http;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateCallHoldSettingsRequest
{
    [DataMember(Order = 1)]
    public string Message { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public IFormFile? AudioFile { get; set; }

    [DataMember(Order = 3)]
    public string TenantCode { get; internal set; }
}
