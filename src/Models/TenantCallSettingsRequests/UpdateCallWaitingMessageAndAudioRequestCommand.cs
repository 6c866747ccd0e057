/*
 * Carries call waiting data with both files already read into byte arrays. The two header
 * constants keep the audio and music file names apart.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;

[DataContract]
public class UpdateCallWaitingMessageAndAudioRequestCommand
{
    public const string FileNameAudioHeader = "X-AudioFileName";
    public const string FileNameMusicHeader = "X-MusicFileName";

    /// <summary>
    /// Declared first but carries Order 4, so it serializes after WaitingMusic; the field order
    /// written here does not set the wire order.
    /// </summary>
    [DataMember(Order = 4)] public int? CallWaitingTimeOutInSeconds { get; set; }

    /// <summary>
    /// Each array and the message default to empty values rather than null.
    /// </summary>
    [DataMember(Order = 1)] public byte[] Audio { get; set; } = [];
    [DataMember(Order = 2)] public string Message { get; set; } = string.Empty;
    [DataMember(Order = 3)] public byte[] WaitingMusic { get; set; } = [];
}
