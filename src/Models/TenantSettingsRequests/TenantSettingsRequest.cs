/*
 * Holds general tenant settings: outbound country codes, product name, SMS header, call recording
 * and transcription flags, voicemail options, bookmark length, a phone number and a CRM fallback
 * user. Nullable members let an update leave individual settings unset. None of the members has an
 * initializer, so each one is null until it is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class TenantSettingsRequest
{
    /// <summary>
    /// Null when absent. An empty list is a separate value that a caller can send on purpose.
    /// </summary>
    [DataMember(Order = 1)]
    public List<string> OutboundCountryCode { get; set; }

    [DataMember(Order = 2)]
    public string DrameRixProductName { get; set; }

    [DataMember(Order = 3)]
    public string SmsHeader { get; set; }

    [DataMember(Order = 4)]
    public bool? UploadCallRecord { get; set; }

    [DataMember(Order = 5)]
    public bool? UploadUnAnsweredCallRecord { get; set; }

    [DataMember(Order = 6)]
    public bool? CreateActivityRecord { get; set; }

    [DataMember(Order = 7)]
    public bool? RecordAllCalls { get; set; }

    [DataMember(Order = 8)]
    public bool? TranscribeAllCalls { get; set; }

    [DataMember(Order = 9)]
    public bool? ProvideContactScheduleWithContact { get; set; }

    [DataMember(Order = 10)]
    public bool? EnableVoicemail { get; set; }

    [DataMember(Order = 11)]
    public int? BookmarkLength { get; set; }

    /// <summary>
    /// Both voicemail values are counts of seconds. This contract sets no range for them.
    /// </summary>
    [DataMember(Order = 12)]
    public int? VoicemailDialTimeoutInSeconds { get; set; }

    [DataMember(Order = 13)]
    public int? VoicemailCallRecordingDurationInSeconds { get; set; }

    /// <summary>
    /// A nested PhoneNumberData object rather than a plain string, serialized as its own data
    /// contract.
    /// </summary>
    [DataMember(Order = 14)]
    public PhoneNumberData PhoneNumber { get; set; }

    [DataMember(Order = 15)]
    public string CrmFallbackUserId { get; set; }

    /// <summary>
    /// Repeats the member in TenantCallSettingsRequest, so the two copies can hold different values
    /// in a single update.
    /// </summary>
    [DataMember(Order = 16)]
    public bool? MemberCanHaveMultipleTeams { get; set; }
}
