/*
 * Obtains an ILicenseService from the discovery base class, looking it up by the name that a
 * static UamContract reports.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Extensions.Configuration;

using ServiceRegister;

using CYVITIX.Service.Base.Services.Discovery;

using cyvitix.uam.contract;

namespace CYVITIX.Uam.Contract.Services;

[SingletonService(false)]
public class DiscoverableLicenseService : DiscoverableService<ILicenseService>, IDiscoverableService<ILicenseService>
{
    /// <summary>
    /// One instance per class, built when the type initializes.
    /// </summary>
    private static readonly UamContract Contract = new UamContract();

    public DiscoverableLicenseService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => Contract.ServiceName;

    public override Task<ILicenseService> GetServiceAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        // Supplies ServiceName to the base overload, so callers pass only a cancellation token.
        return base.GetServiceAsync(ServiceName, cancellationToken);
    }
}
