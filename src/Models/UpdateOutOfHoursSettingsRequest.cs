/*
 * Form-upload shape of the out of hours settings, with the audio as an optional IFormFile and a
 * tenant code that only this assembly can set.
 */
using Microsoft.AspNetCore.Http;
using System.Runtime.Serialization;


namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateOutOfHoursSettingsRequest
{
    [DataMember(Order = 1)]
    public string Message { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public IFormFile? AudioFile { get; set; }

    [DataMember(Order = 3)]
    public string TenantCode { get; internal set; }
}
