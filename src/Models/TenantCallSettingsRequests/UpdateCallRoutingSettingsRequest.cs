/*
 * Groups the menu and welcome file-and-message requests with one extra welcome message string;
 * each nested request is nullable, so a caller can send either part alone.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;

[DataContract]
public class UpdateCallRoutingSettingsRequest
{
    [DataMember(Order = 1)] public UpdateAutoAttendantMenuMessageAndAudioRequest? AutoAttendantMenuRequest { get; set; }
    [DataMember(Order = 2)] public UpdateAutoAttendantWelcomeMessageAndAudioRequest? AutoAttendantWelcomeRequest { get; set; }

    /// <summary>
    /// A plain text value kept beside the nested welcome request, with no audio attached to it.
    /// </summary>
    [DataMember(Order = 3)]
    public string? RCAutoAttendantWelcomeMessage { get; set; }
}
