/*
 * Binds a company logo upload from an ASP.NET Core form: an id plus the logo file.
 */
using Microsoft.AspNetCore.Http;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateCompanyLogoRequest
{
    [DataMember(Order = 1)]
    public string Id { get; set; }

    [DataMember(Order = 2)]
    public IFormFile Logo { get; set; }
}
