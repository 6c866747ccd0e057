/*
 * Holds a tenant's call behaviour settings: timeouts, messages, bookmark and conference limits,
 * GDPR values, transcription language, recording rules and several action and number lists.
 * Nullable value types let a caller leave a setting unset, so that null stays distinct from false
 * or zero. Only the two members with initializers have defaults.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class TenantCallSettingsRequest
{
    /// <summary>
    /// Order values run from 1 to 27 without gaps. A new member should take the next free number so
    /// the existing serialized positions stay unchanged.
    /// </summary>
    [DataMember(Order = 1)]
    public int? CallNonAnswerTimeOutInSeconds { get; set; }

    [DataMember(Order = 2)]
    public bool? IsCallDispositionNotMandatory { get; set; }

    [DataMember(Order = 3)]
    public bool? IsWebCallDisabled { get; set; }

    /// <summary>
    /// A plain string with no format check here. Nothing in this code ties it to LocalTimezoneId in
    /// UpdateBusinessHoursRequest.
    /// </summary>
    [DataMember(Order = 4)]
    public string LocalTimeZoneId { get; set; }

    [DataMember(Order = 5)]
    public string RCAutoAttendantWelcomeMessage { get; set; }

    [DataMember(Order = 6)]
    public string AgentNotAvailableMessage { get; set; }

    [DataMember(Order = 7)]
    public string TeamAgentsNotAvailableMessage { get; set; }

    [DataMember(Order = 8)]
    public int? MaxAllowedBookmarks { get; set; }

    [DataMember(Order = 9)]
    public bool? CapturedExternalDivertCall { get; set; }

    [DataMember(Order = 10)]
    public bool? DontRetryBusyTeamMembers { get; set; }

    [DataMember(Order = 11)]
    public int? MaxConferenceMembers { get; set; }

    [DataMember(Order = 12)]
    public bool? CapturedExternalForwardCall { get; set; }

    [DataMember(Order = 13)]
    public int? GdprDefaultValue { get; set; }

    [DataMember(Order = 14)]
    public bool? IsGdprDisabled { get; set; }

    /// <summary>
    /// The member name is kept exactly as written, because renaming it changes the data member name
    /// used in serialization.
    /// </summary>
    [DataMember(Order = 15)]
    public string TranscribeLanguange { get; set; }

    /// <summary>
    /// Default false , other wise call with empty contact record disabled
    /// </summary>
    [DataMember(Order = 16)]
    public bool? CallRecordDisableForUnknownContact { get; set; } = false;

    /// <summary>
    /// Custom property name filled for properties not present in crm
    /// </summary>
    [DataMember(Order = 17)]
    public string ObjectCallRecordDisableFieldName { get; set; } = string.Empty;

    /// <summary>
    /// These string arrays have no initializers, so each one is null when it is not supplied, not
    /// empty.
    /// </summary>
    [DataMember(Order = 18)]
    public string[] AllowedBookmarkTypes { get; set; }

    [DataMember(Order = 19)]
    public string[] VoiceControlActions { get; set; }

    [DataMember(Order = 20)]
    public string[] ActionEngineActions { get; set; }

    [DataMember(Order = 21)]
    public string[] BlockedNumbers { get; set; }

    [DataMember(Order = 22)]
    public string AgentToAgentSalesforceSyncMode { get; set; }

    [DataMember(Order = 23)]
    public bool? AgentToAgentTranscriptionEnabled { get; set; }

    [DataMember(Order = 24)]
    public bool? AgentToAgentSkipCalleeProcessing { get; set; }

    /// <summary>
    /// The same setting also appears in TenantSettingsRequest, so an UpdateTenantSettingsRequest
    /// can carry it in both nested objects.
    /// </summary>
    [DataMember(Order = 25)]
    public bool? MemberCanHaveMultipleTeams { get; set; }

    [DataMember(Order = 26)]
    public bool? PauseRecordingAndTranscriptForCallsOnHold { get; set; }

    /// <summary>
    /// A free-form string. Any allowed values are defined outside this contract.
    /// </summary>
    [DataMember(Order = 27)]
    public string CrmCallResultSource { get; set; }
}
