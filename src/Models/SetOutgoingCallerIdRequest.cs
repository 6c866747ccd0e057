/*
 * Sets a user's outgoing caller id to a phone number. The preference type is an enum taken from
 * the Postgres datastore package, so both sides need that enum.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Uam.Contract.Models
{
    [DataContract]
    public class SetOutgoingCallerIdRequest
    {
       [DataMember(Order = 1)]
       public string PhoneNumberId { get; set; }
        [DataMember(Order = 2)]
        public OutgoingCallerIdPreference CallerIdType { get; set; }
        [DataMember(Order = 3)]
        public string UserId { get; set; }
    }
}
