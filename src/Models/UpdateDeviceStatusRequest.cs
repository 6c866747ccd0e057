/*
 * Reports a status string for a device identified by number; neither value has a default.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models
{
    [DataContract]
    public class UpdateDeviceStatusRequest
    {
        [DataMember(Order = 1)]
        public string Number { get; set; }

        [DataMember(Order = 2)]
        public string Status { get; set; }
    }
}
