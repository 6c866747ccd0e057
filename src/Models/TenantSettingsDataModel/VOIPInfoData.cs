/*
 * Holds a voice provider account's region, account and app SIDs, provider name, auth token and
 * optional API key SID. The required strings are initialized with default!, so they stay null
 * until set.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

[DataContract]
public class VOIPInfoData
{
    [DataMember(Order = 1)]
    public string RegionId { get; set; } = default!;

    [DataMember(Order = 2)]
    public string AccountSid { get; set; } = default!;

    [DataMember(Order = 3)]
    public string AppSid { get; set; } = default!;

    [DataMember(Order = 4)]
    public string Provider { get; set; } = default!;

    [DataMember(Order = 5)]
    public string AuthToken { get; set; } = default!;

    [DataMember(Order = 6)]
    public string? ApiKeySid { get; set; }
}
