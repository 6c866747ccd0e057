/*
 * Carries phone-number fields as a data contract, serialized in the fixed member order set by each
 * DataMember attribute.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

[DataContract]
public class PhoneNumberUsageData
{
    [DataMember(Order = 1)]
    public string PhoneNumber { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string AllocationType { get; set; } = string.Empty;

    /// <summary>
    /// Nullable, so an unset value stays distinct from false, while every string member defaults to
    /// empty rather than null.
    /// </summary>
    [DataMember(Order = 3)]
    public bool? IsSelected { get; set; }

    [DataMember(Order = 4)]
    public string UsedByType { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string UsedById { get; set; } = string.Empty;

    [DataMember(Order = 6)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 7)]
    public string PhoneType { get; set; } = string.Empty;
}
