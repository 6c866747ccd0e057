/*
 * Byte-array form of the out of hours settings, holding the message, audio bytes, file name and a
 * tenant code with an internal setter.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateOutOfHoursSettingsCommand
{
    [DataMember(Order = 1)]
    public string Message { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public byte[] AudioFile { get; set; } = Array.Empty<byte>();

    [DataMember(Order = 3)]
    public string TenantCode { get; internal set; }

    [DataMember(Order = 4)]
    public string AudioFileName { get; set; }

    /// <summary>
    /// A constant, so it is not serialized with the data members.
    /// </summary>
    public const string AudioFileHeader = "X-AudioFileName";
}
