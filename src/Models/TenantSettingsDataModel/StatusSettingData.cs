/*
 * Defines one user status with name and colour; IsSelectable defaults to true, IsSystem and
 * IsAwayFromDesk to false, while Archived and IsAvailable start null. Because every flag is
 * nullable, each can still be sent as null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

[DataContract]
public class StatusSettingData
{
    [DataMember(Order = 1)]
    public string? Id { get; set; }

    [DataMember(Order = 2)]
    public string? Name { get; set; }

    [DataMember(Order = 3)]
    public string? Colour { get; set; }

    [DataMember(Order = 4)]
    public bool? Archived { get; set; }

    [DataMember(Order = 5)]
    public bool? IsSelectable { get; set; } = true;

    [DataMember(Order = 6)]
    public bool? IsSystem { get; set; } = false;

    [DataMember(Order = 7)]
    public bool? IsAvailable { get; set; } 

    [DataMember(Order = 8)]
    public bool? IsAwayFromDesk { get; set; } = false;
}
