/*
 * Supplies an ITenantCallSettingsService through the discovery base, always asking for the name
 * read from a static UamContract.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Extensions.Configuration;

using ServiceRegister;

using CYVITIX.Service.Base.Services.Discovery;

using cyvitix.uam.contract;

namespace CYVITIX.Uam.Contract.Services;

[SingletonService(false)]
public class DiscoverableTenantCallSettingsService : DiscoverableService<ITenantCallSettingsService>, IDiscoverableService<ITenantCallSettingsService>
{
    private static readonly UamContract Contract = new UamContract();

    public DiscoverableTenantCallSettingsService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    /// <summary>
    /// Read from the contract on every access rather than cached in a field.
    /// </summary>
    public override string ServiceName => Contract.ServiceName;

    public override Task<ITenantCallSettingsService> GetServiceAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        // Forwards the token together with ServiceName to the base lookup.
        return base.GetServiceAsync(ServiceName, cancellationToken);
    }
}
