/*
 * Describes one business-hours slot: a weekday name, an active flag, and start and end times held
 * as strings, with no parsing or range check here.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

[DataContract]
public class TimeslotData
{
    [DataMember(Order = 1)]
    public string DayOfTheWeek { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public bool? IsActive { get; set; }

    [DataMember(Order = 3)]
    public string StartTime { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string EndTime { get; set; } = string.Empty;
}
