/*
 * Describes a license by id, a LicenseType enum from the Postgres datastore package, a
 * description, the feature settings to apply and a list of strings for removed features. Because
 * Type is an enum, its serialized form follows that enum's values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Uam.Contract.Models.Data;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class LicenseRequest
{
    [DataMember(Order = 1)]
    public string Id { get; set; }

    [DataMember(Order = 2)]
    public LicenseType Type { get; set; }

    [DataMember(Order = 3)]
    public string Description { get; set; }

    [DataMember(Order = 4)]
    public List<FeatureData> FeatureSettings { get; set; }

    [DataMember(Order = 5)]
    public List<string> RemovedFeatures { get; set; }
}
