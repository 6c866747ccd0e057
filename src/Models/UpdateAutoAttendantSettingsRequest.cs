/*
 * Form-upload shape of the auto attendant settings: the audio arrives as optional ASP.NET Core
 * IFormFile uploads, and the messages default to empty strings.
 */
using Microsoft.AspNetCore.Http;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateAutoAttendantSettingsRequest
{
    [DataMember(Order = 1)]
    public string WelcomeMessage { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public IFormFile? WelcomeAudioFile { get; set; }

    [DataMember(Order = 3)]
    public string MenuMessage { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public IFormFile? MenuAudioFile { get; set; }

    [DataMember(Order = 5)]
    public string RcWelcomeMessage { get; set; } = string.Empty;

    /// <summary>
    /// The internal setter lets outside callers read TenantCode but not set it.
    /// </summary>
    [DataMember(Order = 6)]
    public string TenantCode { get; internal set; }
}
