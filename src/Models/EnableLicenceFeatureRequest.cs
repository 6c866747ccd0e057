/*
 * Carries an id, a name and a list of FeatureData settings; all three members start null on a new
 * instance.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using CYVITIX.Uam.Contract.Models.Data;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class EnableLicenceFeatureRequest
{
    [DataMember(Order = 1)]
    public string Id { get; set; }

    [DataMember(Order = 2)]
    public string Name { get; set; }

    [DataMember(Order = 3)]
    public List<FeatureData> FeatureSettings { get; set; }
}
