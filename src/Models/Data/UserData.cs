/*
 * Wire messages for users: the full v1 user record with nested preferences, status and sign-in
 * provider data, the columns of one batch-import row, a user's wrap-up window, the outcome of a
 * creation batch, and a time zone entry. Nested objects and lists start initialised, so a newly
 * built UserData never has null Preferences, UserStatus, AuthInfo or collections, while strings
 * without an initialiser start null. Every DataMember Order is a protobuf-net field number and
 * must not change for fields that peers already exchange.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models.Data;

/// <summary>
/// A user as the v1 routes report it; V2UserData is the same user in the v2 shape.
/// </summary>
[DataContract]
public class UserData
{
    [DataMember(Order = 1)]
    public string Id { get; set; } = string.Empty;

    /// <summary>
    /// FirstName, LastName and Email start as empty strings, but DisplayName and Username start
    /// null, so code reading the latter two must allow for null.
    /// </summary>
    [DataMember(Order = 2)]
    public string FirstName { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string LastName { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string Email { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string DisplayName { get; set; }

    [DataMember(Order = 6)]
    public string Username { get; set; }

    [DataMember(Order = 7)]
    public string TenantCode { get; set; } = string.Empty;

    /// <summary>
    /// LicenseType and Role are nullable here, so a stored user can have no licence or role. In
    /// UserBasicData they are plain enums, so an import row cannot express either absence.
    /// </summary>
    [DataMember(Order = 8)]
    public LicenseType? LicenseType { get; set; }

    [DataMember(Order = 9)]
    public RoleType? Role { get; set; }

    [DataMember(Order = 10)]
    public List<PhoneNumberData> PhoneNumbers { get; set; } = [];

    /// <summary>
    /// Holds the id of one entry in PhoneNumbers. Nothing in this type checks that such an entry
    /// exists.
    /// </summary>
    [DataMember(Order = 11)]
    public string ActivePhoneNumberId { get; set; }

    [DataMember(Order = 12)]
    public List<VoicemailData> Voicemails { get; set; } = [];

    [DataMember(Order = 13)]
    public UserPreferencesData Preferences { get; set; } = new();

    [DataMember(Order = 14)]
    public UserStatusData UserStatus { get; set; } = new();

    [DataMember(Order = 15)]
    public AuthInfoData AuthInfo { get; set; } = new();

    [DataMember(Order = 16)]
    public List<string> AllowedCorsUrls { get; set; } = [];

    [DataMember(Order = 17)]
    public List<string> Features { get; set; } = [];

    [DataMember(Order = 18)]
    public string ExtensionCode { get; set; }

    [DataMember(Order = 19)]
    public DateTime? Created { get; set; }

    [DataMember(Order = 20)]
    public DateTime? LastUpdated { get; set; }
}

/// <summary>
/// The columns of one row of the user batch CSV, read by UserMapping.
/// </summary>
[DataContract]
public class UserBasicData
{
    [DataMember(Order = 1)]
    public string FirstName { get; set; }

    [DataMember(Order = 2)]
    public string LastName { get; set; }

    [DataMember(Order = 3)]
    public string Email { get; set; }

    [DataMember(Order = 4)]
    public LicenseType LicenseType { get; set; }

    [DataMember(Order = 5)]
    public RoleType RoleType { get; set; }

    [DataMember(Order = 6)]
    public string PhoneNumber { get; set; }

    [DataMember(Order = 7)]
    public string MobileNumber { get; set; }

    [DataMember(Order = 8)]
    public string ExternalNumber { get; set; }
}

/// <summary>
/// Most switches here are nullable bools or ints, so null can mean "not set" as distinct from false
/// or zero. EnableCallDiverting, EnableVoicemail and SendVoicemailEmail are plain bools and always
/// carry a value.
/// </summary>
[DataContract]
public class UserPreferencesData
{
    [DataMember(Order = 1)]
    public bool? AutoScheduleMissedCalls { get; set; }

    [DataMember(Order = 2)]
    public int? CallReminderInMinutes { get; set; }

    [DataMember(Order = 3)]
    public bool EnableCallDiverting { get; set; }

    [DataMember(Order = 4)]
    public DivertingNumberData CallDivertingNumber { get; set; }

    [DataMember(Order = 5)]
    public string TranscribeLanguage { get; set; }

    [DataMember(Order = 6)]
    public bool EnableVoicemail { get; set; }

    [DataMember(Order = 7)]
    public bool SendVoicemailEmail { get; set; }

    [DataMember(Order = 8)]
    public bool? TranslationEnabled { get; set; }

    [DataMember(Order = 9)]
    public string TranslationTargetLanguage { get; set; }

    [DataMember(Order = 10)]
    public bool? RecordAndTranscribeCalls { get; set; }

    [DataMember(Order = 11)]
    public int? SkipShortCallsInSecond { get; set; }

    [DataMember(Order = 12)]
    public bool? PushNotificationsEnabled { get; set; }

    [DataMember(Order = 13)]
    public bool? SendSmsToContact { get; set; }

    /// <summary>
    /// A string, not a bool. The values it may take are not checked in this type.
    /// </summary>
    [DataMember(Order = 14)]
    public string CallRecordLegEnable { get; set; }

    [DataMember(Order = 15)]
    public bool? EnablePartyBriefing { get; set; }

    [DataMember(Order = 16)]
    public string TranscriptionProcessor { get; set; }

    [DataMember(Order = 17)]
    public string PostCallTranscriptionProcessor { get; set; }

    [DataMember(Order = 18)]
    public OutgoingCallerIdPreference? OutgoingCallerIdPreference { get; set; }

    [DataMember(Order = 19)]
    public string OutgoingCallerIdPhoneNumberId { get; set; }

    [DataMember(Order = 20)]
    public WrapupTimerData WrapupTimer { get; set; } = new();

    [DataMember(Order = 21)]
    public Dictionary<string, string> PushTokens { get; set; } = [];
}

[DataContract]
public class UserStatusData
{
    /// <summary>
    /// Available, AwayFromDesk and UserStatusId are independent fields. Nothing here stops a user
    /// from being marked both available and away from desk.
    /// </summary>
    [DataMember(Order = 1)]
    public bool Available { get; set; }

    [DataMember(Order = 2)]
    public string UserStatusId { get; set; }

    [DataMember(Order = 3)]
    public bool AwayFromDesk { get; set; }

    [DataMember(Order = 4)]
    public string ConnectedCallId { get; set; }

    [DataMember(Order = 5)]
    public string LastCallId { get; set; }

    [DataMember(Order = 6)]
    public DateTime? LastCallEndedAt { get; set; }
}

/// <summary>
/// The wrap-up window after the user's last call, from the wrap-up timer.
/// </summary>
[DataContract]
public class UserCallStatusData
{
    [DataMember(Order = 1)]
    public string UserId { get; set; }

    [DataMember(Order = 2)]
    public string LastCallId { get; set; }

    [DataMember(Order = 3)]
    public DateTime? LastCallEndedAt { get; set; }

    /// <summary>
    /// IsInWrapUp is sent as its own flag next to WrapUpEndsAt, so a reader does not have to derive
    /// it by comparing the end time with its own clock.
    /// </summary>
    [DataMember(Order = 4)]
    public bool IsInWrapUp { get; set; }

    [DataMember(Order = 5)]
    public DateTime? WrapUpEndsAt { get; set; }
}

[DataContract]
public class AuthInfoData
{
    [DataMember(Order = 1)]
    public string Provider { get; set; }

    [DataMember(Order = 2)]
    public string RemoteId { get; set; }
}

[DataContract]
public class CreateUserResult
{
    /// <summary>
    /// Successes and failures are separate lists, so one batch can partly succeed. Each failure is
    /// a plain string, with no field linking it to an input row.
    /// </summary>
    [DataMember(Order = 1)]
    public List<UserData> CreatedUsers { get; set; } = [];

    [DataMember(Order = 2)]
    public List<string> Failures { get; set; } = [];
}

[DataContract]
public class TimezoneData
{
    [DataMember(Order = 1)]
    public string Id { get; set; }

    [DataMember(Order = 2)]
    public string DisplayName { get; set; }

    /// <summary>
    /// UtcOffset is a string, not a TimeSpan, and this type does not fix its format.
    /// </summary>
    [DataMember(Order = 3)]
    public string UtcOffset { get; set; }
}
