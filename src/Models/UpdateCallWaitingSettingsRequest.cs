/*
 * Call-waiting update bound from a form: a timeout, a message, and optional IFormFile audio and
 * music parts. TenantCode has an internal setter, so only this assembly can assign it.
 */
using System.Runtime.Serialization;

using Microsoft.AspNetCore.Http;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateCallWaitingSettingsRequest
{
    [DataMember(Order = 1)]
    public int TimeOutInSeconds { get; set; }

    [DataMember(Order = 2)]
    public string Message { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public IFormFile? AudioFile { get; set; }

    [DataMember(Order = 4)]
    public IFormFile? MusicFile { get; set; }

    [DataMember(Order = 5)]
    public string TenantCode { get; internal set; }
}
