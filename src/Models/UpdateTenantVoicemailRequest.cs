/*
 * Voicemail update bound from a form: a tenant code, an enable flag, optional IFormFile audio, a
 * message and the original file name. AudioFile may be null, so check it before reading its
 * content.
 */
using System.Runtime.Serialization;

using Microsoft.AspNetCore.Http;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateTenantVoicemailRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public bool EnableVoicemail { get; set; }

    [DataMember(Order = 3)]
    public IFormFile? AudioFile { get; set; }

    [DataMember(Order = 4)]
    public string AudioMessage { get; set; } = string.Empty;

    /// <summary>
    /// Original file name (e.g., greeting.mp3). Passed via X-VoicemailFileName header.
    /// </summary>
    [DataMember(Order = 5)]
    public string? DataFileName { get; set; }
}
