/*
 * Byte-array form of the call-hold update: a message, audio bytes, a tenant code and an optional
 * file name.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateCallHoldSettingsCommand
{
    public const string AudioFileHeader = "X-AudioFileName";

    [DataMember(Order = 1)]
    public string Message { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public byte[] AudioFile { get; set; } = System.Array.Empty<byte>();

    /// <summary>
    /// Only code inside this assembly can assign TenantCode.
    /// </summary>
    [DataMember(Order = 3)]
    public string TenantCode { get; internal set; }

    [DataMember(Order = 4)]
    public string? AudioFileName { get; set; }
}
