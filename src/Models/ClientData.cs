/*
 * Carries one client record across the service contract: identity and tenant code, descriptive
 * fields, nested CRM, VOIP and license details, and audit stamps. DataContract serializers key
 * each member by its Order value, so the numbers 1 to 14 must stay fixed once peers depend on
 * them.
 */
using System.Runtime.Serialization;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class ClientData
{
    [DataMember(Order = 1)]
    public string Id { get; set; }

    [DataMember(Order = 2)]
    public string TenantCode { get; set; }

    [DataMember(Order = 3)]
    public string Name { get; set; }

    [DataMember(Order = 4)]
    public string Description { get; set; }

    [DataMember(Order = 5)]
    public string ClientType { get; set; }

    [DataMember(Order = 6)]
    public CRMInfoData CRMDetails { get; set; }

    [DataMember(Order = 7)]
    public VOIPInfoData VoipDetails { get; set; }

    [DataMember(Order = 8)]
    public LicenseInfoData LicenseInfo { get; set; }

    [DataMember(Order = 9)]
    public string ApplicationUrl { get; set; }

    /// <summary>
    /// Nullable, so an unset value stays distinct from false.
    /// </summary>
    [DataMember(Order = 10)]
    public bool? IsDeleted { get; set; }

    [DataMember(Order = 11)]
    public DateTime? CreatedDate { get; set; }

    [DataMember(Order = 12)]
    public string? CreatedBy { get; set; }

    [DataMember(Order = 13)]
    public DateTime? ModifiedDate { get; set; }

    [DataMember(Order = 14)]
    public string? ModifiedBy { get; set; }
}
