/*
 * Updates one tenant's call settings, addressed by TenantCode. Every other member is nullable, so
 * each can be left null independently of the rest; null is distinct from false, zero or an empty
 * list, and the receiver decides how null is handled.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateTenantCallSettingsRequest
{
    /// <summary>
    /// The only non-nullable member; it starts empty on a new instance.
    /// </summary>
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string? CallReconnectMessage { get; set; }

    [DataMember(Order = 3)]
    public string? AgentNotAvailableMessage { get; set; }

    [DataMember(Order = 4)]
    public string? TeamAgentsNotAvailableMessage { get; set; }

    /// <summary>
    /// A nullable number of seconds; null is not the same as a zero timeout.
    /// </summary>
    [DataMember(Order = 5)]
    public int? CallNonAnswerTimeOutInSeconds { get; set; }

    [DataMember(Order = 6)]
    public bool? IsCallDispositionNotMandatory { get; set; }

    [DataMember(Order = 7)]
    public bool? IsWebCallDisabled { get; set; }

    [DataMember(Order = 8)]
    public string? LocalTimeZoneId { get; set; }

    [DataMember(Order = 9)]
    public int? MaxAllowedBookmarks { get; set; }

    [DataMember(Order = 10)]
    public bool? CapturedExternalDivertCall { get; set; }

    [DataMember(Order = 11)]
    public bool? DontRetryBusyTeamMembers { get; set; }

    [DataMember(Order = 12)]
    public int? MaxConferenceMembers { get; set; }

    [DataMember(Order = 13)]
    public bool? CapturedExternalForwardCall { get; set; }

    /// <summary>
    /// An integer rather than a flag, unlike the IsGdprDisabled member that follows.
    /// </summary>
    [DataMember(Order = 14)]
    public int? GdprDefaultValue { get; set; }

    [DataMember(Order = 15)]
    public bool? IsGdprDisabled { get; set; }

    [DataMember(Order = 16)]
    public bool? CallRecordDisableForUnknownContact { get; set; }

    [DataMember(Order = 17)]
    public string? ObjectCallRecordDisableFieldName { get; set; }

    /// <summary>
    /// Null and an empty list differ here: one carries no value, the other holds zero numbers.
    /// </summary>
    [DataMember(Order = 18)]
    public List<string>? BlockedNumbers { get; set; }

    [DataMember(Order = 19)]
    public bool? ScreenPopInNewTab { get; set; }

    [DataMember(Order = 20)]
    public bool? SearchAndScreenPopInNewTab { get; set; }

    [DataMember(Order = 21)]
    public string? AgentToAgentSalesforceSyncMode { get; set; }

    [DataMember(Order = 22)]
    public bool? AgentToAgentTranscriptionEnabled { get; set; }

    [DataMember(Order = 23)]
    public bool? AgentToAgentSkipCalleeProcessing { get; set; }

    [DataMember(Order = 24)]
    public bool? MemberCanHaveMultipleTeams { get; set; }

    [DataMember(Order = 25)]
    public bool? PauseRecordingAndTranscriptForCallsOnHold { get; set; }

    /// <summary>
    /// A free-form string rather than an enum, so any text passes serialization.
    /// </summary>
    [DataMember(Order = 26)]
    public string? CrmCallResultSource { get; set; }
}
