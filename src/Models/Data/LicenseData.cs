/*
 * Wire messages that describe tenant licences: a licence with its feature switches and holder
 * permissions, seat counts per type, and a tenant's purchased, assigned and available seats.
 * DataMember Order values are protobuf-net field numbers, so they must stay fixed once peers
 * exchange these messages.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Uam.Contract.Models.Data;

/// <summary>
/// A seat licence of a tenant: its type, features and the permissions of its holders.
/// </summary>
[DataContract]
public class LicenseData
{
    [DataMember(Order = 1)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public LicenseType Type { get; set; }

    [DataMember(Order = 4)]
    public string Name { get; set; }

    [DataMember(Order = 5)]
    public string Description { get; set; }

    [DataMember(Order = 6)]
    public List<FeatureData> FeatureSettings { get; set; } = [];

    [DataMember(Order = 7)]
    public List<UserPermissionData> Permissions { get; set; } = [];
}

[DataContract]
public class FeatureData
{
    [DataMember(Order = 1)]
    public string Name { get; set; }

    [DataMember(Order = 2)]
    public bool IsEnabled { get; set; }
}

/// <summary>
/// A number of seats of one licence type or product feature code.
/// </summary>
[DataContract]
public class LicenseCountData
{
    /// <summary>
    /// Type is a free string, not the LicenseType enum, so it can carry a feature code as well as a
    /// licence type name, and no value is rejected here.
    /// </summary>
    [DataMember(Order = 1)]
    public string Type { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public int Count { get; set; }
}

[DataContract]
public class LicenseInfoData
{
    [DataMember(Order = 1)]
    public List<LicenseCountData> Purchased { get; set; } = [];
}

/// <summary>
/// Purchased, Assigned and Available are three independent lists. Nothing in this type derives
/// Available from the other two, so whoever fills it must keep the three consistent.
/// </summary>
[DataContract]
public class TenantLicenseDetailsData
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public List<LicenseCountData> Purchased { get; set; } = [];

    [DataMember(Order = 3)]
    public List<LicenseCountData> Assigned { get; set; } = [];

    [DataMember(Order = 4)]
    public List<LicenseCountData> Available { get; set; } = [];
}

/// <summary>
/// Keys the user's licence by the LicenseType enum, whereas LicenseCountData keys its counts by a
/// string.
/// </summary>
[DataContract]
public class AssignedLicense
{
    [DataMember(Order = 1)]
    public string UserId { get; set; }

    [DataMember(Order = 2)]
    public LicenseType LicenseType { get; set; }
}
