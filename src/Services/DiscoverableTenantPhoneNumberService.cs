/*
 * Resolves ITenantPhoneNumberService through the generic discovery base, by the name that a static
 * UamContract reports.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Extensions.Configuration;

using ServiceRegister;

using CYVITIX.Service.Base.Services.Discovery;

using cyvitix.uam.contract;

namespace CYVITIX.Uam.Contract.Services;

[SingletonService(false)]
public class DiscoverableTenantPhoneNumberService : DiscoverableService<ITenantPhoneNumberService>, IDiscoverableService<ITenantPhoneNumberService>
{
    /// <summary>
    /// A single static instance per class, so every instance reads the same contract object.
    /// </summary>
    private static readonly UamContract Contract = new UamContract();

    public DiscoverableTenantPhoneNumberService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => Contract.ServiceName;

    /// <summary>
    /// Overrides the parameterless form by calling the base overload with this class's ServiceName.
    /// </summary>
    public override Task<ITenantPhoneNumberService> GetServiceAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(ServiceName, cancellationToken);
    }
}
