/*
 * Pairs a device Guid with a push token string; an unset DeviceId equals Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class RegisterPushTokenRequest
{
    [DataMember(Order = 1)]
    public Guid DeviceId { get; set; }

    [DataMember(Order = 2)]
    public string PushToken { get; set; } = string.Empty;
}
