/*
 * Two messages for updating a tenant's user statuses. UpdateUserStatusesRequest holds Id and the
 * list. UpdateUserStatusesRequestCommand, which ITenantSettingsService.UpdateUserStatusesAsync
 * takes, adds TenantCode. The list moves from field 2 to field 3, so bytes of one type cannot be
 * read as the other.
 */
using System.Runtime.Serialization;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class UpdateUserStatusesRequest
{
    [DataMember(Order = 1)]
    public string Id { get; set; }

    [DataMember(Order = 2)]
    public List<StatusSettingData> UserStatuses { get; set; }
}

[DataContract]
public class UpdateUserStatusesRequestCommand
{
    [DataMember(Order = 1)]
    public string Id { get; set; }

    [DataMember(Order = 2)]
    public string TenantCode { get; set; }

    [DataMember(Order = 3)]
    public List<StatusSettingData> UserStatuses { get; set; }
}
