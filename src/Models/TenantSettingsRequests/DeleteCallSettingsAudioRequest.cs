/*
 * Names one tenant and the audio feature, given as a CallSettingAudioFeature enum value, whose
 * call settings audio should be deleted.
 */
using System.Runtime.Serialization;

using CYVITIX.Uam.Contract.Models.Enums;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsRequests;

[DataContract]
public class DeleteCallSettingsAudioRequest
{
    [DataMember(Order = 1)]
    public string TenantId { get; set; }

    [DataMember(Order = 2)]
    public CallSettingAudioFeature CallSettingAudioFeature { get; set; }
}
