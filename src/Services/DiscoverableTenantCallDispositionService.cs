/*
 * Resolves ITenantCallDispostionsService through DiscoverableService, keyed by the service name of
 * a static UamContract.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Extensions.Configuration;

using ServiceRegister;

using CYVITIX.Service.Base.Services.Discovery;

using cyvitix.uam.contract;

namespace CYVITIX.Uam.Contract.Services;

[SingletonService(false)]
public class DiscoverableTenantCallDispositionService : DiscoverableService<ITenantCallDispostionsService>, IDiscoverableService<ITenantCallDispostionsService>
{
    /// <summary>
    /// Built once when this type initializes and shared by every instance of it.
    /// </summary>
    private static readonly UamContract Contract = new UamContract();

    public DiscoverableTenantCallDispositionService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => Contract.ServiceName;

    /// <summary>
    /// Hides the name parameter: the lookup always uses ServiceName, and the token passes through
    /// unchanged.
    /// </summary>
    public override Task<ITenantCallDispostionsService> GetServiceAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(ServiceName, cancellationToken);
    }
}
