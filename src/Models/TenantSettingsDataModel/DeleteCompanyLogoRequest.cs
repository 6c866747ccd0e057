/*
 * Names the tenant, by nullable code, whose company logo is to be deleted.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class DeleteCompanyLogoRequest
    {
        [DataMember(Order = 1)]
        public string? TenantCode { get; set; }
    }
}
