/*
 * Supplies an IRocketCellService through the shared discovery base class, keyed by a fixed service
 * name.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Telephony.Contract.Services;

namespace CYVITIX.Uam.Contract.Services
{
    [ServiceRegister.SingletonService(false)]
    public class DiscoverableRocketCellService : DiscoverableService<IRocketCellService>
    {
        public DiscoverableRocketCellService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
        {
        }

        /// <summary>
        /// Fixed key that GetServiceAsync hands to the base lookup.
        /// </summary>
        public override string ServiceName => "CYVITIX.Telephony";

        /// <summary>
        /// Forwards to the name-taking base overload, so callers never pass a name themselves.
        /// </summary>
        public override Task<IRocketCellService> GetServiceAsync(CancellationToken cancellationToken = default) => base.GetServiceAsync(ServiceName, cancellationToken);
    }
}
