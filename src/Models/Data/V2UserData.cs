/*
 * Defines serializable data contracts for a user record and its nested telephony details, with
 * V2UserData holding PbxUserData and VoipUserData as optional members. Each DataMember Order fixes
 * the member's position within its own type's serialized form, so renumbering or reusing an order
 * changes the layout that readers of stored or sent payloads expect.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Uam.Contract.Models;

namespace CYVITIX.Uam.Contract.Models.Data;

[DataContract]
public class V2UserData
{
    [DataMember(Order = 1)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string FirstName { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string LastName { get; set; } = string.Empty;

    /// <summary>
    /// Nullable enum, so an unset license stays distinct from whatever the enum's default member
    /// is; Role at order 11 follows the same rule.
    /// </summary>
    [DataMember(Order = 4)]
    public LicenseType? LicenseType { get; set; }

    [DataMember(Order = 5)]
    public string Email { get; set; } = string.Empty;

    [DataMember(Order = 6)]
    public string? DisplayName { get; set; }

    [DataMember(Order = 7)]
    public string? Username { get; set; }

    [DataMember(Order = 8)]
    public bool Available { get; set; }

    [DataMember(Order = 9)]
    public string TenantCode { get; set; } = string.Empty;
    
    /// <summary>
    /// No initializer, so this list stays null until assigned or deserialized; Features at order 18
    /// behaves the same, and readers must handle a null list.
    /// </summary>
    [DataMember(Order = 10)]
    public List<TenantSettingsDataModel.PhoneNumberData> PhoneNumbers { get; set; }

    [DataMember(Order = 11)]
    public RoleType? Role { get; set; }

    [DataMember(Order = 12)]
    public UserPreferencesData? Preferences { get; set; }

    [DataMember(Order = 13)]
    public UserStatusData? UserStatus { get; set; }

    [DataMember(Order = 14)]
    public AuthInfoData? AuthInfo { get; set; }

    /// <summary>
    /// Nullable, so a missing timestamp stays null instead of reading as DateTime's default value;
    /// LastUpdated and SyncedAt work the same way.
    /// </summary>
    [DataMember(Order = 15)]
    public DateTime? Created { get; set; }

    [DataMember(Order = 16)]
    public DateTime? LastUpdated { get; set; }

    [DataMember(Order = 17)]
    public PbxUserData? PbxDetails { get; set; }

    [DataMember(Order = 18)]
    public List<string> Features { get; set; }

    [DataMember(Order = 19)]
    public VoipUserData? VoipDetails { get; set; }

    [DataMember(Order = 20)]
    public string? ExtensionCode { get; set; }
}

[DataContract]
public class VoipUserData
{
    [DataMember(Order = 1)]
    public string? Provider { get; set; }

    [DataMember(Order = 2)]
    public string? SipUsername { get; set; }
}

[DataContract]
public class PbxUserData
{
    [DataMember(Order = 1)]
    public string? PbxUserId { get; set; }

    [DataMember(Order = 2)]
    public string? SipUserId { get; set; }

    /// <summary>
    /// Also has no initializer, so a freshly constructed instance holds null here rather than an
    /// empty dictionary.
    /// </summary>
    [DataMember(Order = 3)]
    public Dictionary<string, string> Flows { get; set; }

    [DataMember(Order = 4)]
    public bool IsSynced { get; set; }

    [DataMember(Order = 5)]
    public DateTime? SyncedAt { get; set; }

    [DataMember(Order = 6)]
    public string? DefaultCallerId { get; set; }

    [DataMember(Order = 7)]
    public string? ExtensionId { get; set; }

    [DataMember(Order = 8)]
    public string? SyncError { get; set; }

    [DataMember(Order = 9)]
    public string? VoicemailBoxId { get; set; }
}

[DataContract]
public class WrapupTimerData
{
    [DataMember(Order = 1)]
    public bool IsEnabled { get; set; }

    /// <summary>
    /// Defaults to 1 minute, so a record built without this value gets a one-minute duration rather
    /// than zero. Always written, so a zero that is sent stays zero.
    /// </summary>
    [DataMember(Order = 2, IsRequired = true)]
    public int CurrentDurationMinutes { get; set; } = 1;
}
