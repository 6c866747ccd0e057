/*
 * Defines two wrap-up timer requests: one asking for a user's last-call wrap-up status, and one
 * setting the timer's enabled flag and duration in minutes.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UserLastCallWrapUpStatusRequest
{
    [DataMember(Order = 1)]
    public string? UserId { get; set; }
}

[DataContract]
public class UpdateWrapupTimerRequest
{
    [DataMember(Order = 1)]
    public bool IsEnabled { get; set; }

    [DataMember(Order = 2)]
    public int CurrentDurationMinutes { get; set; }

    [DataMember(Order = 3)]
    public string? UserId { get; set; }
}
