/*
 * Marked as a singleton service, this locates an IEmailService through the base discovery class,
 * always looking it up under the service name taken from a shared contract instance.
 */
using Microsoft.Extensions.Configuration;
using ServiceRegister;
using CYVITIX.Service.Base.Services.Discovery;

namespace CYVITIX.Uam.Contract.Services;

[SingletonService(allow_registered: false)]
public class DiscoverableEmailService(IServiceProvider services, IConfiguration configuration)
    : DiscoverableService<IEmailService>(services, configuration)
{
    private static readonly cyvitix.uam.contract.UamContract Contract = new();

    public override string ServiceName => Contract.ServiceName;

    /// <summary>
    /// Callers pass no name; the lookup always uses the contract's service name.
    /// </summary>
    public override Task<IEmailService?> GetServiceAsync(
        CancellationToken cancellationToken = default
    ) => base.GetServiceAsync(ServiceName, cancellationToken);
}
