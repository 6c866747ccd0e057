/*
 * Two shapes of a tenant voicemail upload. UploadTenantVoicemailWebRequest holds the uploaded file
 * as an IFormFile. UploadTenantVoicemailRequestCommand, the message
 * ITenantSettingsService.UploadVoicemailAsync takes, carries the tenant id, the file name and the
 * file's bytes instead. That operation is unary, so the whole file travels in one message, not in
 * chunks.
 */
using System.Runtime.Serialization;
using Microsoft.AspNetCore.Http;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UploadTenantVoicemailWebRequest
{
    [DataMember(Order = 1)]
    public bool? EnableVoicemail { get; set; }

    [DataMember(Order = 2)]
    public int? DurationInSeconds { get; set; }

    [DataMember(Order = 3)]
    public int? VoicemailDialTimeoutInSeconds { get; set; }

    [DataMember(Order = 4)]
    public IFormFile Voicemail { get; set; }
}

[DataContract]
public class UploadTenantVoicemailRequestCommand
{
    [DataMember(Order = 1)]
    public string TenantId { get; set; }

    [DataMember(Order = 2)]
    public bool? EnableVoicemail { get; set; }

    [DataMember(Order = 3)]
    public int? DurationInSeconds { get; set; }

    [DataMember(Order = 4)]
    public int? VoicemailDialTimeoutInSeconds { get; set; }

    [DataMember(Order = 5)]
    public string DataFileName { get; set; }

    /// <summary>
    /// Starts as an empty array, so a command built without a file sends zero bytes rather than
    /// null.
    /// </summary>
    [DataMember(Order = 6)]
    public byte[] Voicemail { get; set; } = [];
}
