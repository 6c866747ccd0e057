/*
 * Describes one voicemail prompt: a generated GUID id, an audio URL marked with
 * AttachSharedAccessToken, an active flag, duration, playback mode, and an optional message, voice
 * and accent.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Service.Base.Attributes;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

[DataContract]
public class VoicemailData
{
    [DataMember(Order = 1)]
    public string Id { get; set; } = $"{Guid.NewGuid()}";

    [DataMember(Order = 2)]
    [AttachSharedAccessToken]
    public string AudioUrl { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public bool? IsActive { get; set; }

    [DataMember(Order = 4)]
    public int? DurationInSeconds { get; set; }

    /// <summary>
    /// Non-nullable, so an unset mode is the enum's zero value.
    /// </summary>
    [DataMember(Order = 5)]
    public MediaPlaybackMode PlaybackMode { get; set; }

    [DataMember(Order = 6)]
    public string? Message { get; set; }

    [DataMember(Order = 7)]
    public string? Voice { get; set; }

    [DataMember(Order = 8)]
    public string? Accent { get; set; }
}
