/*
 * Defines requests for updating users: a detailed per-user update keyed by UserId, a batch wrapper
 * over a list of UserBasicData, and a voicemail-only update. The detailed request makes every
 * field except UserId nullable, so each of those reads as null when omitted.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateUserV2Request
{
    /// <summary>
    /// UserId starts as an empty string, not null, when no value is given.
    /// </summary>
    [DataMember(Order = 1)]
    public string UserId { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string? Username { get; set; }

    [DataMember(Order = 3)]
    public string? Email { get; set; }
    
    [DataMember(Order = 4)]
    public string? LicenseType { get; set; }

    [DataMember(Order = 5)]
    public string? RoleType { get; set; }

    [DataMember(Order = 6)]
    public string? FirstName { get; set; }

    [DataMember(Order = 7)]
    public string? LastName { get; set; }

    /// <summary>
    /// PhoneNumbers and Features are nullable lists, so a null list and an empty list stay
    /// distinct.
    /// </summary>
    [DataMember(Order = 8)]
    public List<string>? PhoneNumbers { get; set; }

    [DataMember(Order = 9)]
    public string? TranscribeLanguage { get ; set ; }

    [DataMember(Order = 10)]
    public bool? SendVoicemailEmail { get ; set ; }

    [DataMember(Order = 11)]
    public bool? EnableVoicemail { get ; set ; }

    [DataMember(Order = 12)]
    public bool? EnablePartyBriefing { get ; set ; }

    [DataMember(Order = 13)]
    public bool? TranslationEnabled { get ; set ; }

    [DataMember(Order = 14)]
    public string? TranslationTargetLanguage { get ; set ; }

    [DataMember(Order = 15)]
    public List<string>? Features { get ; set ; }

    [DataMember(Order = 16)]
    public bool? RecordAndTranscribeCalls { get ; set; }

    [DataMember(Order = 17)]
    public string? TranscriptionProcessor { get; set; }

    [DataMember(Order = 18)]
    public string? CallRecordLegEnable { get; set; }

    [DataMember(Order = 19)]
    public string? ExtensionCode { get; set; }

    [DataMember(Order = 20)]
    public string? PostCallTranscriptionProcessor { get; set; }
}

[DataContract]
public class UpdateUserRequest
{
    [DataMember(Order = 1)]
    public List<Data.UserBasicData>? UserManagementInfos { get; set; }
}

[DataContract]
public class UpdateVoicemailSettingsRequest
{
    /// <summary>
    /// Unlike the nullable voicemail fields of UpdateUserV2Request, EnableVoicemail and
    /// SendVoicemailEmail here are plain bools that start false, so this request always carries a
    /// value for both.
    /// </summary>
    [DataMember(Order = 1)]
    public bool EnableVoicemail { get; set; } = false;

    [DataMember(Order = 2)]
    public string? UserId { get; set; }

    [DataMember(Order = 3)]
    public bool SendVoicemailEmail { get; set; } = false;
}
