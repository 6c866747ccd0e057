/*
 * Holds a tenant's call-handling settings: prompts for waiting, hold, reconnect, auto attendant,
 * unavailable agents and out-of-hours calls; timeouts; recording, bookmark and conference limits;
 * screen-pop options; and lists of bookmark types, actions and blocked numbers. Six audio
 * locations carry AttachSharedAccessToken, and each is paired with a plain file-name member, so
 * the location and the file name are stored apart. Most members are nullable, so a missing value
 * can be told apart from an explicit one. The initializers supply defaults for objects built in
 * code.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Attributes;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

[DataContract]
public class TenantCallSettingsData
{
    /// <summary>
    /// Defaults to 60 for a new object, while CallNonAnswerTimeOutInSeconds defaults to 30.
    /// </summary>
    [DataMember(Order = 1)]
    public int? CallWaitingTimeOutInSeconds { get; set; } = 60;

    [DataMember(Order = 2)]
    public string? CallWaitingMessage { get; set; }

    [DataMember(Order = 3)]
    [AttachSharedAccessToken]
    public string? CallWaitingMessageAudioUrl { get; set; }

    [DataMember(Order = 4)]
    public string? CallWaitingMessageAudioFileName { get; set; }

    [DataMember(Order = 5)]
    [AttachSharedAccessToken]
    public string? CallWaitingMusicUrl { get; set; }

    [DataMember(Order = 6)]
    public string? CallWaitingMusicFileName { get; set; }

    [DataMember(Order = 7)]
    public string? CallHoldMessage { get; set; }

    /// <summary>
    /// Ends in Uri, unlike the other audio members ending in Url; renaming it changes the contract
    /// for serializers that match by member name.
    /// </summary>
    [DataMember(Order = 8)]
    [AttachSharedAccessToken]
    public string? CallHoldMusicUri { get; set; }

    [DataMember(Order = 9)]
    public string? CallHoldMusicFileName { get; set; }

    [DataMember(Order = 10)]
    public string? CallReconnectMessage { get; set; }

    [DataMember(Order = 11)]
    public string? AutoAttendantWelcomeMessage { get; set; }

    [DataMember(Order = 12)]
    [AttachSharedAccessToken]
    public string? AutoAttendantWelcomeAudioUrl { get; set; }

    [DataMember(Order = 13)]
    public string? AutoAttendantWelcomeAudioFileName { get; set; }

    [DataMember(Order = 14)]
    public string? AutoAttendantMenuMessage { get; set; }

    [DataMember(Order = 15)]
    [AttachSharedAccessToken]
    public string? AutoAttendantMenuAudioUrl { get; set; }

    [DataMember(Order = 16)]
    public string? AutoAttendantMenuAudioFileName { get; set; }

    [DataMember(Order = 17)]
    [AttachSharedAccessToken]
    public string? OutOfHoursAudioUrl { get; set; }

    [DataMember(Order = 18)]
    public string? OutOfHoursMessage { get; set; }

    [DataMember(Order = 19)]
    public string? OutOfHoursAudioFileName { get; set; }

    [DataMember(Order = 20)]
    public int? CallNonAnswerTimeOutInSeconds { get; set; } = 30;

    [DataMember(Order = 21)]
    public bool? IsCallDispositionNotMandatory { get; set; }

    [DataMember(Order = 22)]
    public bool? IsWebCallDisabled { get; set; }

    [DataMember(Order = 23)]
    public string? LocalTimeZoneId { get; set; }

    [DataMember(Order = 24)]
    public string? RCAutoAttendantWelcomeMessage { get; set; }

    [DataMember(Order = 25)]
    public string? AgentNotAvailableMessage { get; set; }

    [DataMember(Order = 26)]
    public string? TeamAgentsNotAvailableMessage { get; set; }

    [DataMember(Order = 27)]
    public int? MaxAllowedBookmarks { get; set; }

    [DataMember(Order = 28)]
    public bool? CapturedExternalDivertCall { get; set; }

    [DataMember(Order = 29)]
    public bool? DontRetryBusyTeamMembers { get; set; }

    [DataMember(Order = 30)]
    public int? MaxConferenceMembers { get; set; }

    [DataMember(Order = 31)]
    public bool? CapturedExternalForwardCall { get; set; }

    [DataMember(Order = 32)]
    public int? GdprDefaultValue { get; set; }

    [DataMember(Order = 33)]
    public bool? IsGdprDisabled { get; set; }

    [DataMember(Order = 34)]
    public bool? CallRecordDisableForUnknownContact { get; set; } = false;

    [DataMember(Order = 35)]
    public string ObjectCallRecordDisableFieldName { get; set; } = string.Empty;

    /// <summary>
    /// This and the next three string arrays start empty rather than null, so code that builds the
    /// object can enumerate them at once; the initializer only covers objects built in code.
    /// </summary>
    [DataMember(Order = 36)]
    public string[] AllowedBookmarkTypes { get; set; } = [];

    [DataMember(Order = 37)]
    public string[] VoiceControlActions { get; set; } = [];

    [DataMember(Order = 38)]
    public string[] ActionEngineActions { get; set; } = [];

    [DataMember(Order = 39)]
    public string[] BlockedNumbers { get; set; } = [];

    [DataMember(Order = 40)]
    public bool? ScreenPopInNewTab { get; set; } = false;

    [DataMember(Order = 41)]
    public bool? SearchAndScreenPopInNewTab { get; set; } = false;

    /// <summary>
    /// A plain string holding a mode name, defaulting to Caller; nothing here restricts it to known
    /// values.
    /// </summary>
    [DataMember(Order = 42)]
    public string AgentToAgentSalesforceSyncMode { get; set; } = "Caller";

    [DataMember(Order = 43)]
    public bool? AgentToAgentTranscriptionEnabled { get; set; } = true;

    [DataMember(Order = 44)]
    public bool? AgentToAgentSkipCalleeProcessing { get; set; } = false;

    /// <summary>
    /// TenantSettingData has its own member with this name; the two are separate values, and
    /// nothing here keeps them in step.
    /// </summary>
    [DataMember(Order = 45)]
    public bool? MemberCanHaveMultipleTeams { get; set; } = false;

    [DataMember(Order = 46)]
    public bool? PauseRecordingAndTranscriptForCallsOnHold { get; set; } = false;

    /// <summary>
    /// Nullable with no default, unlike most settings around it, so an absent value stays
    /// distinguishable.
    /// </summary>
    [DataMember(Order = 47)]
    public string? CrmCallResultSource { get; set; }
}
