/*
 * Holds one tenant phone number record: the number, its allocation type, whether it is used and by
 * what, the owning tenant, and audit and soft-delete fields. The attributes set the member order
 * for DataContract serialization and rename or hide members for both System.Text.Json and
 * Newtonsoft.Json.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Newtonsoft.Json;
using CYVITIX.Service.Datastore.Postgres.Constants;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

[DataContract]
public class TenantPhoneNumberData
{
    [DataMember(Order = 1)]
    public static readonly string AnyTypeAllocation = "*";

    [DataMember(Order = 2)] public string PhoneNumber { get; set; } = string.Empty;

    /// <summary>
    /// New records start with the "*" value from AnyTypeAllocation until a caller sets another one.
    /// </summary>
    [DataMember(Order = 3)] public string AllocationType { get; set; } = AnyTypeAllocation;

    /// <summary>
    /// Because this is nullable, an unset flag stays different from false.
    /// </summary>
    [DataMember(Order = 4)] public bool? IsUsed { get; set; }

    private PhoneNumberUsageType? _usedByType;

    [DataMember(Order = 5)]
    [MemberNotNullWhen(true, nameof(IsUsed))]
    public PhoneNumberUsageType? UsedByType
    {
        get => _usedByType;
        set => _usedByType = value;
    }

    private string? _usedById;

    [DataMember(Order = 6)]
    [MemberNotNullWhen(true, nameof(IsUsed))]
    public string? UsedById
    {
        get => _usedById;
        set => _usedById = value;
    }


    /// <summary>
    /// Each new instance gets a fresh GUID string, which both JSON serializers write under the name
    /// "id".
    /// </summary>
    [DataMember(Order = 7)]
    [JsonPropertyName("id")]
    [Newtonsoft.Json.JsonProperty("id")]
    public string Id { get; set; } = $"{Guid.NewGuid()}";

    /// <summary>
    /// The 55-character limit applies only where data-annotation validation runs.
    /// </summary>
    [DataMember(Order = 8)]
    [StringLength(55)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 9)]
    public DateTime? CreatedDate { get; set; }

    [DataMember(Order = 10)]
    [StringLength(55)]
    public string? CreatedBy { get; set; }

    [DataMember(Order = 11)]
    public DateTime? ModifiedDate { get; set; }

    [DataMember(Order = 12)]
    [StringLength(55)]
    public string? ModifiedBy { get; set; }

    /// <summary>
    /// Both JSON serializers leave this out, but DataContract serialization still includes it.
    /// </summary>
    [DataMember(Order = 13)]
    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public bool? IsDeleted { get; set; }

    [DataMember(Order = 14)]
    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public DateTime? DeletedDateTime { get; set; }

    [DataMember(Order = 15)] public string PhoneType { get; set; } = string.Empty;

    [DataMember(Order = 16)] public string? UserByName { get; set; }
}
