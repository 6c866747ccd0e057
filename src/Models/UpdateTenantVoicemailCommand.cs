using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateTenantVoicemailCommand
{
    /// <summary>
    /// Header name for the original audio file name when using multipart.
    /// </summary>
    public const string VoicemailAudioHeader = "X-VoicemailFileName";

    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public bool EnableVoicemail { get; set; }

    /// <summary>
    /// An empty array means no audio; GetBytePayloadErrorMessage accepts length 0.
    /// </summary>
    [DataMember(Order = 3)]
    public byte[] AudioFile { get; set; } = System.Array.Empty<byte>();

    [DataMember(Order = 4)]
    public string AudioMessage { get; set; } = string.Empty;

    /// <summary>
    /// Original file name for media temp files (e.g., greeting.mp3). Read from X-VoicemailFileName header in gRPC.
    /// </summary>
    [DataMember(Order = 5)]
    public string? DataFileName { get; set; }
}
