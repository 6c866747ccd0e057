/*
 * Groups three audio update requests, for call waiting, call holding and out of hours, so one call
 * can carry any of them.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;

[DataContract]
public class UpdatePhoneSystemAudioRequest
{
    /// <summary>
    /// Each sub-request has no initializer and is null when the caller does not supply it.
    /// </summary>
    [DataMember(Order = 1)]
    public UpdateCallWaitingMessageAndAudioRequest CallWaitingRequest { get; set; }

    [DataMember(Order = 2)]
    public UpdateCallHoldingMessageAndAudioRequest CallHoldingRequest { get; set; }

    [DataMember(Order = 3)]
    public UpdateOutOfHoursMessageAndAudioRequest OutOfHoursRequest { get; set; }
}
