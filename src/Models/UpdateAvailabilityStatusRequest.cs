/*
 * Updates a user's availability, status id, away-from-desk flag and, optionally, the connected
 * call id.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateAvailabilityStatusRequest
{
    [DataMember(Order = 1)]
    public bool Available { get; set; }

    [DataMember(Order = 2)]
    public string UserStatusId { get; set; }

    [DataMember(Order = 3)]
    public bool AwayFromDesk { get; set; }

    /// <summary>
    /// Only ConnectedCallId is nullable; the two bools are false when omitted.
    /// </summary>
    [DataMember(Order = 4)]
    public string? ConnectedCallId { get; set; }

    [DataMember(Order = 5)]
    public string UserId { get; set; }
}
