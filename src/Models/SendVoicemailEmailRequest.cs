/*
 * Data-contract request naming the call record whose voicemail email should be sent.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class SendVoicemailEmailRequest
{
    [DataMember(Order = 1)]
    public string? CallRecordId { get; set; }
}
