/*
 * Describes one user to create: identity and name strings, phone numbers, voicemail, translation
 * and transcription options, and a feature list. The first six strings, TranscribeLanguage and
 * PhoneNumbers start empty on a new instance, while the later strings and Features start null, so
 * code reading them must handle both.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class CreateUserV2Request
{
    [DataMember(Order = 1)]
    public string Username { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string Email { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string LicenseType { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string RoleType { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string FirstName { get; set; } = string.Empty;

    [DataMember(Order = 6)]
    public string LastName { get; set; } = string.Empty;

    /// <summary>
    /// The collection expression gives each new instance its own empty list rather than one shared
    /// between instances.
    /// </summary>
    [DataMember(Order = 7)]
    public List<string> PhoneNumbers { get; set; } = [];

    [DataMember(Order = 8)]
    public string TranscribeLanguage { get; set; } = string.Empty;

    /// <summary>
    /// These are plain bools, not nullable, so an omitted value reads as false.
    /// </summary>
    [DataMember(Order = 9)]
    public bool SendVoicemailEmail { get; set; }

    [DataMember(Order = 10)]
    public bool EnableVoicemail { get; set; }

    [DataMember(Order = 11)]
    public bool EnablePartyBriefing { get; set; }

    [DataMember(Order = 12)]
    public bool TranslationEnabled { get; set; }

    [DataMember(Order = 13)]
    public string TranslationTargetLanguage { get; set; }

    [DataMember(Order = 14)]
    public List<string> Features { get; set; }

    [DataMember(Order = 15)]
    public bool RecordAndTranscribeCalls { get; set; }

    [DataMember(Order = 16)]
    public string TranscriptionProcessor { get; set; }

    [DataMember(Order = 17)]
    public string CallRecordLegEnable { get; set; }

    [DataMember(Order = 18)]
    public string ExtensionCode { get; set; }

    [DataMember(Order = 19)]
    public string PostCallTranscriptionProcessor { get; set; }
}
