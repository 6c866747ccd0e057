/*
 * Carries a tenant's auto attendant messages and audio as raw bytes with their file names. It is
 * the byte form of the IFormFile-based UpdateAutoAttendantSettingsRequest. Strings default to
 * empty and byte arrays to empty arrays.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateAutoAttendantSettingsCommand
{
    [DataMember(Order = 1)]
    public string WelcomeMessage { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public byte[] WelcomeAudioFile { get; set; } = Array.Empty<byte>();

    [DataMember(Order = 3)]
    public string MenuMessage { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public byte[] MenuAudioFile { get; set; } = Array.Empty<byte>();

    [DataMember(Order = 5)]
    public string RcWelcomeMessage { get; set; } = string.Empty;

    /// <summary>
    /// The internal setter means only code in this assembly can assign the tenant code.
    /// </summary>
    [DataMember(Order = 6)]
    public string TenantCode { get; internal set; }

    [DataMember(Order = 7)]
    public string WelcomeAudioFileName { get; set; }

    [DataMember(Order = 8)]
    public string MenuAudioFileName { get; set; }

    /// <summary>
    /// The header names are constants, not data members, so they are never serialized with the
    /// command.
    /// </summary>
    public const string WelcomeAudioFileHeader = "X-WelcomeAudioFileName";

    public const string MenuAudioFileHeader = "X-MenuAudioFileName";
}
