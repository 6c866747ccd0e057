/*
 * Resolves an IUamService through the discovery base, keyed by the service name of a static
 * UamContract.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Extensions.Configuration;

using ServiceRegister;

using CYVITIX.Service.Base.Services.Discovery;

using cyvitix.uam.contract;

namespace CYVITIX.Uam.Contract.Services;

[SingletonService(false)]
public class DiscoverableUamService : DiscoverableService<IUamService>, IDiscoverableService<IUamService>
{
    /// <summary>
    /// Initialized once per type and shared across all instances.
    /// </summary>
    private static readonly UamContract Contract = new UamContract();

    public DiscoverableUamService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => Contract.ServiceName;

    /// <summary>
    /// Callers pass only a token; the name used is always ServiceName.
    /// </summary>
    public override Task<IUamService> GetServiceAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(ServiceName, cancellationToken);
    }
}
