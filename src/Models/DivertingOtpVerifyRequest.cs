/*
 * Carries a single one-time password string in a data contract.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class DivertingOtpVerifyRequest
{
    [DataMember(Order = 1)]
    public string OneTimePassword { get; set; }
}
