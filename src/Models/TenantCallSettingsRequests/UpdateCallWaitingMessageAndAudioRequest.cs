/*
 * Binds a call waiting update from an ASP.NET Core form: a spoken audio file, message text,
 * waiting music file and an optional timeout.
 */
using Microsoft.AspNetCore.Http;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;

[DataContract]
public class UpdateCallWaitingMessageAndAudioRequest
{
    /// <summary>
    /// Has no initializer, so it is null when the form omits the file; the same holds for
    /// WaitingMusic.
    /// </summary>
    [DataMember(Order = 1)]
    public IFormFile Audio { get; set; }

    [DataMember(Order = 2)]
    public string Message { get; set; }

    [DataMember(Order = 3)]
    public IFormFile WaitingMusic { get; set; }

    [DataMember(Order = 4)]
    public int? CallWaitingTimeOutInSeconds { get; set; }
}
