/*
 * Holds an optional uploaded audio file and an optional text message for out-of-hours; either may
 * be null.
 */
using Microsoft.AspNetCore.Http;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;

[DataContract]
public class UpdateOutOfHoursMessageAndAudioRequest
{
    [DataMember(Order = 1)] public IFormFile? Audio { get; set; }
    [DataMember(Order = 2)] public string? Message { get; set; }
}
