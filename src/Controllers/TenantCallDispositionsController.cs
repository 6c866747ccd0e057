/*
 * Exposes tenant call-disposition operations and forwards each one to a call-disposition service
 * found through discovery. All five actions share one pattern: resolve the service per request,
 * return a service-not-available result when discovery gives null, build a call context from
 * request data and the cancellation token, call the matching service method and format the result
 * as a list. Reordering and deleting are POST actions on their own subroutes rather than other
 * HTTP verbs, so each takes a JSON body.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.CallDisposition;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Services;

namespace cyvitix.uam.contract.Controllers
{
    /// <summary>
    /// Response types declared at class level apply to every action, so each one is documented as
    /// returning a list of call-disposition envelopes, 503 or 401.
    /// </summary>
    [Route("api/v1/tenant/call-dispositions")]
    [Produces("application/json")]
    [Authorize]
    [ProducesResponseType(typeof(List<UamGenericResponse<CallDispositionData>>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public class TenantCallDispositionsController : ApiController
    {
        /// <summary>
        /// The only service dependency; all actions resolve it through this handle.
        /// </summary>
        private readonly IDiscoverableService<ITenantCallDispostionsService> _callDispositionServiceDiscovery;
        private readonly IRequestData _requestData;

        /// <summary>
        /// The logger goes to the ApiController base, and the other two arguments are kept for use
        /// in each action.
        /// </summary>
        public TenantCallDispositionsController(IDiscoverableService<ITenantCallDispostionsService> callDispositionServiceDiscovery, ILogger<TenantCallDispositionsController> logger, IRequestData requestData) : base(logger)
        {
            _callDispositionServiceDiscovery = callDispositionServiceDiscovery;
            _requestData = requestData;
        }

        [HttpGet]
        public async Task<IActionResult> GetTenantCallDispositions(CancellationToken cancellationToken = default)
        {
            // Discovery runs on each request, and a null result short-circuits before any call
            // context is built.
            var service = await _callDispositionServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(GetTenantCallDispositions));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            // The read is given a new AddCallDispositionRequest with no values from the HTTP call,
            // so only the call context carries caller-specific data.
            var request = new AddCallDispositionRequest();

            var response = await service.GetTenantCallDispositions(request, callContext).ConfigureAwait(false);
            // Formatted as a list, matching the class-level declared response type.
            return FormatListResponse(response, nameof(GetTenantCallDispositions));
        }

        [HttpPost]
        public async Task<IActionResult> AddCallDisposition([FromBody] AddCallDispositionRequest request, CancellationToken cancellationToken = default)
        {
            var service = await _callDispositionServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(AddCallDisposition));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            // The bound body goes straight to the service with no checks here.
            var response = await service.AddCallDisposition(request, callContext).ConfigureAwait(false);
            // Even for a single add, the result passes through the list formatter, as in every
            // action of this controller.
            return FormatListResponse(response, nameof(AddCallDisposition));
        }

        [HttpPut]
        public async Task<IActionResult> UpdateCallDisposition([FromBody] UpdateCallDispositionRequest request, CancellationToken cancellationToken = default)
        {
            var service = await _callDispositionServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(UpdateCallDisposition));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            // The PUT uses its own request type, unlike the add, and the result is again formatted
            // as a list.
            var response = await service.UpdateCallDisposition(request, callContext).ConfigureAwait(false);
            return FormatListResponse(response, nameof(UpdateCallDisposition));
        }

        /// <summary>
        /// Combining [HttpPost] with a separate [Route] puts this action at
        /// api/v1/tenant/call-dispositions/change-position, so it doesn't clash with the plain POST
        /// that adds an item.
        /// </summary>
        [HttpPost]
        [Route("change-position")]
        public async Task<IActionResult> ChangePosition([FromBody] ChangeCallDispositionOrderRequest request, CancellationToken cancellationToken = default)
        {
            var service = await _callDispositionServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(ChangePosition));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            var response = await service.ChangePosition(request, callContext).ConfigureAwait(false);
            return FormatListResponse(response, nameof(ChangePosition));
        }

        /// <summary>
        /// This is a POST on the delete subroute, so the request that identifies the item travels
        /// in a JSON body, not the URL.
        /// </summary>
        [HttpPost]
        [Route("delete")]
        public async Task<IActionResult> DeleteCallDisposition([FromBody] DeleteCallDispositionRequest request, CancellationToken cancellationToken = default)
        {
            var service = await _callDispositionServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(DeleteCallDisposition));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            var response = await service.DeleteCallDisposition(request, callContext).ConfigureAwait(false);
            // The delete result goes through the list formatter like the others.
            return FormatListResponse(response, nameof(DeleteCallDisposition));
        }
    }
}
