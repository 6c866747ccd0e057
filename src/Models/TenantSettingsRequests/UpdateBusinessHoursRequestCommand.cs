/*
 * Carries the same business hours data plus a TenantCode that names the target tenant. Its list
 * member is named Timeslots, not TimeSlots.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateBusinessHoursRequestCommand
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; }

    [DataMember(Order = 2)]
    public List<TimeslotData> Timeslots { get; set; }

    [DataMember(Order = 3)]
    public string LocalTimezoneId { get; set; }
}
