/*
 * Obtains an ITenantSettingsService through DiscoverableService, always looking it up by a static
 * UamContract's service name.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Extensions.Configuration;

using ServiceRegister;

using CYVITIX.Service.Base.Services.Discovery;

using cyvitix.uam.contract;

namespace CYVITIX.Uam.Contract.Services;

[SingletonService(false)]
public class DiscoverableTenantSettingsService : DiscoverableService<ITenantSettingsService>, IDiscoverableService<ITenantSettingsService>
{
    private static readonly UamContract Contract = new UamContract();

    public DiscoverableTenantSettingsService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    /// <summary>
    /// Comes from a UamContract, as in each discoverable service of this namespace.
    /// </summary>
    public override string ServiceName => Contract.ServiceName;

    public override Task<ITenantSettingsService> GetServiceAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        // Passes ServiceName and the token on to the base lookup.
        return base.GetServiceAsync(ServiceName, cancellationToken);
    }
}
