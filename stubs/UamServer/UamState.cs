// Part of the stand-in for the UAM gRPC server (see Program.cs): the in-memory state.
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.CallDisposition;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Models.TenantCallSettingsDataModel;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace UamServer;

/// <summary>Everything the server holds, kept in memory as the contract's own data classes.</summary>
public class UamState
{
    /// <summary>One lock for all state: every operation reads and changes it under this gate.</summary>
    public object Gate { get; } = new();

    public Dictionary<string, UserData> Users { get; } = [];

    public Dictionary<string, TenantState> Tenants { get; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>Pending call-diverting one-time passwords by user id.</summary>
    public Dictionary<string, OneTimePasswordData> DivertingOtps { get; } = [];

    /// <summary>What a real server would send to a third party: SMS, e-mail, push registrations.</summary>
    public List<string> Outbox { get; } = [];

    /// <summary>Uploaded media by location.</summary>
    public Dictionary<string, byte[]> Media { get; } = [];

    /// <summary>The Twilio account's numbers per tenant, read from the settings on first use.</summary>
    public Dictionary<string, List<TwilioNumber>> TwilioAccounts { get; set; }
}

/// <summary>A tenant: its v1 settings record, the v2 details kept beside it, and what belongs to it.</summary>
public class TenantState
{
    public TenantSettingData Settings { get; set; }
    public string Name { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string ApplicationUrl { get; set; } = string.Empty;
    public VOIPInfoData VoipInfo { get; set; }
    public LicenseInfoData License { get; set; } = new();
    public ProductLicenseInfoData ProductLicenses { get; set; } = new();
    public List<TenantPhoneNumberData> PhoneNumbers { get; } = [];
    public List<ActionDefinitionData> Actions { get; } = [];
    public List<CallDispositionData> Dispositions { get; } = [];
    public List<LicenseData> Licenses { get; } = [];
    public List<LocalNumberData> LocalNumbers { get; } = [];
}
