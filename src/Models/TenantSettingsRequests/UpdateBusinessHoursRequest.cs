/*
 * Carries a tenant's business hours as a list of time slots, with the timezone id those slots are
 * read in.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateBusinessHoursRequest
{
    [DataMember(Order = 1)]
    public List<TimeslotData> TimeSlots { get; set; }

    [DataMember(Order = 2)]
    public string LocalTimezoneId { get; set; }
}
