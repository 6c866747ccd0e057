/*
 * Identifies one voicemail by its id, together with a user id.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class DeleteVoicemailRequest
{
    [DataMember(Order = 1)]
    public string UserId { get; set; }

    [DataMember(Order = 2)]
    public string VoicemailId { get; set; }
}
