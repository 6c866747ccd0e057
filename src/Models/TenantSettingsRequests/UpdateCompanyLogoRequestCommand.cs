/*
 * Carries a company logo already read into a byte array, together with the id, tenant code and
 * file name.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateCompanyLogoRequestCommand
{
    [DataMember(Order = 1)] public string Id { get; set; }
    [DataMember(Order = 2)] public string TenantCode { get; set; }
    /// <summary>
    /// Holds the file name as a serialized value, unlike the header name constants in the audio
    /// requests. Its Order 4 places it after Logo.
    /// </summary>
    [DataMember(Order = 4)] public string FileNameHeader { get; set; }
    [DataMember(Order = 3)] public byte[] Logo { get; set; } = [];
}
