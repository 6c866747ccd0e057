/*
 * Selects which phone number is active for a user, with the IsTenant flag and an optional
 * voicemail id.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models
{
    [DataContract]
    public class SetActivePhoneNumberRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public string PhoneNumberId { get; set; }
        [DataMember(Order = 3)]
        public bool IsTenant { get; set; }
        /// <summary>
        /// Nullable and may be left unset, unlike the two ids above.
        /// </summary>
        [DataMember(Order = 4)]
        public string? VoicemailId { get; set; }
    }
}
