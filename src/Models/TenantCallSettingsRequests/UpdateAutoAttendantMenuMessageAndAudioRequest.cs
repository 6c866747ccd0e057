/*
 * Holds an optional uploaded audio file and an optional text message, serialized as data members 1
 * and 2.
 */
using Microsoft.AspNetCore.Http;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;

[DataContract]
public class UpdateAutoAttendantMenuMessageAndAudioRequest
{
    [DataMember(Order = 1)] public IFormFile? Audio { get; set; }
    [DataMember(Order = 2)] public string? Message { get; set; }
}
