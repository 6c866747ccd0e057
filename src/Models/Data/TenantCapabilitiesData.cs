/*
 * Serializable data contracts for a tenant's feature catalog, per-product seat usage and
 * capabilities, including PBX details. FeatureCatalogData groups catalog items with the
 * transcription processor choices and an optional default. ProductLicenseInfoData pairs enabled
 * feature codes with purchase counts and a seat status for each product. TenantCapabilitiesData
 * nests product and PBX capability objects under a tenant code. The types hold no logic and share
 * no state, and their list members start empty so callers can add to them without null checks.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.Data;

[DataContract]
public class TranscriptionProcessorItemData
{
    [DataMember(Order = 1)]
    public string Value { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string Label { get; set; } = string.Empty;
}

[DataContract]
public class FeatureCatalogItemData
{
    [DataMember(Order = 1)]
    public string Code { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string DisplayName { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public bool CountLicensed { get; set; }

    [DataMember(Order = 4)]
    public string? Provisioner { get; set; }

    /// <summary>
    /// The Order values jump from 4 to 6 here. DataMember Order fixes where each member sits in the
    /// serialized form, so changing an existing number changes the contract's layout.
    /// </summary>
    [DataMember(Order = 6)]
    public string Label { get; set; } = string.Empty;

    [DataMember(Order = 7)]
    public string? Description { get; set; }

    /// <summary>
    /// Newly constructed items start with true, so an item counts as available unless a caller
    /// clears it.
    /// </summary>
    [DataMember(Order = 8)]
    public bool PlatformAvailable { get; set; } = true;
}

[DataContract]
public class FeatureCatalogData
{
    [DataMember(Order = 1)]
    public List<FeatureCatalogItemData> Features { get; set; } = [];

    [DataMember(Order = 2)]
    public List<TranscriptionProcessorItemData> TranscriptionProcessors { get; set; } = [];

    [DataMember(Order = 3)]
    public string? DefaultTranscriptionProcessor { get; set; }
}

[DataContract]
public class ProductSeatStatusData
{
    [DataMember(Order = 1)]
    public string Code { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string DisplayName { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public bool Enabled { get; set; }

    [DataMember(Order = 4)]
    public bool CountLicensed { get; set; }

    /// <summary>
    /// Purchased and Remaining are nullable but Used is not, so a seat entry can carry a usage
    /// count with no purchase or remaining figure.
    /// </summary>
    [DataMember(Order = 5)]
    public int? Purchased { get; set; }

    [DataMember(Order = 6)]
    public int Used { get; set; }

    [DataMember(Order = 7)]
    public int? Remaining { get; set; }

    [DataMember(Order = 9)]
    public string? Provisioner { get; set; }

    [DataMember(Order = 10)]
    public string Label { get; set; } = string.Empty;

    [DataMember(Order = 11)]
    public string? Description { get; set; }
}

[DataContract]
public class ProductLicenseInfoData
{
    [DataMember(Order = 1)]
    public List<string> EnabledFeatures { get; set; } = [];

    [DataMember(Order = 2)]
    public List<LicenseCountData> Purchased { get; set; } = [];

    [DataMember(Order = 3)]
    public List<ProductSeatStatusData> Seats { get; set; } = [];
}

[DataContract]
public class TenantCapabilitiesData
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public TenantProductCapabilitiesData ProductLicenses { get; set; } = new();

    /// <summary>
    /// Unlike ProductLicenses, PbxDetails and Name have no initializer and are null on a new
    /// instance.
    /// </summary>
    [DataMember(Order = 3)]
    public TenantPbxCapabilitiesData PbxDetails { get; set; }

    [DataMember(Order = 4)]
    public string Name { get; set; }
}

[DataContract]
public class TenantProductCapabilitiesData
{
    [DataMember(Order = 1)]
    public List<string> EnabledFeatures { get; set; } = [];
}

[DataContract]
public class TenantPbxCapabilitiesData
{
    [DataMember(Order = 1)]
    public string PbxTenantId { get; set; }

    [DataMember(Order = 2)]
    public bool Enabled { get; set; }

    [DataMember(Order = 3)]
    public bool IsSynced { get; set; }
}
