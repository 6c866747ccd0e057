/*
 * Holds one tenant's settings record: recording, transcription and voicemail switches; the tenant
 * phone number; nested call settings, voicemails, business hours and user statuses; CRM, AI and
 * PBX details; the company logo; and audit fields. Id serializes as "id" in both System.Text.Json
 * and Newtonsoft.Json. The deletion markers are hidden from both JSON serializers but kept as data
 * members. The nested call settings and voicemails carry AttachSharedAccessToken, like the audio
 * members inside them.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Newtonsoft.Json;
using CYVITIX.Service.Base.Attributes;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

[DataContract]
public class TenantSettingData
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string? DrameRixProductName { get; set; }

    [DataMember(Order = 3)]
    public string? SmsHeader { get; set; }

    [DataMember(Order = 4)]
    public bool? UploadCallRecord { get; set; } = true;

    [DataMember(Order = 5)]
    public bool? UploadUnAnsweredCallRecord { get; set; } = false;

    [DataMember(Order = 6)]
    public bool? CreateActivityRecord { get; set; } = true;

    [DataMember(Order = 7)]
    public bool? RecordAllCalls { get; set; } = true;

    [DataMember(Order = 8)]
    public bool? TranscribeAllCalls { get; set; } = true;

    [DataMember(Order = 9)]
    public bool? ProvideContactScheduleWithContact { get; set; } = false;

    [DataMember(Order = 10)]
    public bool? EnableVoicemail { get; set; } = false;

    [DataMember(Order = 11)]
    public int? BookmarkLength { get; set; } = 2;

    [DataMember(Order = 12)]
    public int? VoicemailDialTimeoutInSeconds { get; set; } = 20;

    [DataMember(Order = 13)]
    public int? VoicemailCallRecordingDurationInSeconds { get; set; } = 30;

    [DataMember(Order = 14)]
    public PhoneNumberData? PhoneNumber { get; set; }

    [DataMember(Order = 15)]
    [AttachSharedAccessToken]
    public TenantCallSettingsData? TenantCallSettings { get; set; }

    [DataMember(Order = 16)]
    [AttachSharedAccessToken]
    public List<VoicemailData>? Voicemails { get; set; }

    [DataMember(Order = 17)]
    public List<TimeslotData>? BusinessHours { get; set; }

    [DataMember(Order = 18)]
    public List<StatusSettingData>? UserStatuses { get; set; }

    [DataMember(Order = 19)]
    public string? CrmFallbackUserId { get; set; }

    [DataMember(Order = 20)]
    public CRMInfoData? CRMInfo { get; set; }

    [DataMember(Order = 21)]
    public List<string>? OutboundCountryCode { get; set; }

    /// <summary>
    /// A new object gets a fresh GUID string in the default hyphenated 36-character form; an
    /// incoming value overwrites it.
    /// </summary>
    [DataMember(Order = 22)]
    [JsonProperty("id")]
    [JsonPropertyName("id")]
    public string Id { get; set; } = $"{Guid.NewGuid()}";

    [DataMember(Order = 23)]
    public DateTime? CreatedDate { get; set; }

    /// <summary>
    /// StringLength caps the creator name at 55 characters, but only where data-annotation
    /// validation runs; the setter itself accepts longer strings.
    /// </summary>
    [DataMember(Order = 24)]
    [StringLength(55)]
    public string? CreatedBy { get; set; }

    [DataMember(Order = 25)]
    public DateTime? ModifiedDate { get; set; }

    [DataMember(Order = 26)]
    [StringLength(55)]
    public string? ModifiedBy { get; set; }

    /// <summary>
    /// Excluded from JSON by both serializers yet still a data member, so it appears only in the
    /// data-contract form.
    /// </summary>
    [DataMember(Order = 27)]
    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public bool? IsDeleted { get; set; }

    [DataMember(Order = 28)]
    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public DateTime? DeletedDateTime { get; set; }

    [DataMember(Order = 29)]
    public AiSettingsData? AiSettings { get; set; }

    [DataMember(Order = 30)]
    public bool? MemberCanHaveMultipleTeams { get; set; } = false;

    [DataMember(Order = 31)]
    public PbxDetailsData? PbxDetails { get; set; }

    [DataMember(Order = 32)]
    public MediaInfoData? CompanyLogo { get; set; }
}
