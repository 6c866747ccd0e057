/*
 * Selects the active voicemail for a user; both ids are nullable, so either may arrive unset.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models
{
    [DataContract]
    public class SetActiveVoicemailRequest
    {
       [DataMember(Order = 1)]
       public string? UserId { get; set; }
       [DataMember(Order = 2)]
       public string? VoicemailId { get; set; }
    }
}
