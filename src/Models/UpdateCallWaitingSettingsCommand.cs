/*
 * Byte-array form of the call-waiting update: a timeout in seconds, a message, audio and music
 * bytes with optional file names, and a tenant code. Both byte arrays start empty rather than
 * null.
 */
using System.Runtime.Serialization;

using Microsoft.AspNetCore.Http;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateCallWaitingSettingsCommand
{
    /// <summary>
    /// Header name for the original audio file name when using multipart.
    /// </summary>
    public const string AudioFileHeader = "X-AudioFileName";

    /// <summary>
    /// Companion header constant for the music file's name.
    /// </summary>
    public const string MusicFileHeader = "X-MusiclFileName";

    [DataMember(Order = 1)]
    public int TimeOutInSeconds { get; set; }

    [DataMember(Order = 2)]
    public string Message { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public byte[] AudioFile { get; set; } = System.Array.Empty<byte>();

    [DataMember(Order = 4)]
    public byte[] MusicFile { get; set; } = System.Array.Empty<byte>();

    /// <summary>
    /// Only code within this assembly can set this value.
    /// </summary>
    [DataMember(Order = 5)]
    public string TenantCode { get; internal set; }

    [DataMember(Order = 6)]
    public string? AudioFileName { get; set; }

    [DataMember(Order = 7)]
    public string? MusicFileName { get; set; }
}
