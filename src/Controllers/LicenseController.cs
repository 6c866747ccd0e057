/*
 * Exposes license operations over HTTP and forwards each request to a remote service that is
 * located through discovery. Reading and writing license records, reading tenant allocation and
 * changing feature settings go to the license service, while assigning a license type to users
 * goes to the UAM service. Every action follows the same order: resolve the service, return early
 * with a service-not-available result if discovery yields null, build a call context from the
 * current request data and the cancellation token, await the remote call, then shape the result
 * with the base controller's list or single-item formatter.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Services;

namespace cyvitix.uam.contract.Controllers
{
    /// <summary>
    /// [Authorize] covers every action in this class, so ASP.NET Core rejects unauthenticated
    /// callers before any discovery runs; that is the 401 each action declares.
    /// </summary>
    [Route("api/v1/license")]
    [Produces("application/json")]
    [Authorize]
    public class LicenseController : ApiController
    {
        /// <summary>
        /// Two discovery handles are kept because SetUserLicenseType targets the UAM service, while
        /// every other action targets the license service.
        /// </summary>
        private readonly IDiscoverableService<IUamService> _uamServiceDiscovery;
        private readonly IDiscoverableService<ILicenseService> _licennceServiceDicovery;
        /// <summary>
        /// Per-request data that is only passed into ConfigureCallContext; no action reads it
        /// directly.
        /// </summary>
        private readonly IRequestData _requestData;

        /// <summary>
        /// The logger is handed to the ApiController base, which owns logging for the formatters.
        /// </summary>
        public LicenseController(IDiscoverableService<IUamService> uamServiceDiscovery, IDiscoverableService<ILicenseService> licenseDiscovery, ILogger<LicenseController> logger, IRequestData requestData) : base(logger)
        {
            _uamServiceDiscovery = uamServiceDiscovery;
            _licennceServiceDicovery = licenseDiscovery;
            _requestData = requestData;
        }

        [HttpGet]
        [ProducesResponseType(typeof(UamGenericListResponse<LicenseData>), 200)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
        [ProducesResponseType(401)]
        public async Task<IActionResult> GetLicenses(CancellationToken cancellationToken = default)
        {
            // Resolved on every request instead of being stored in a field, so each call asks
            // discovery again.
            var service = await _licennceServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            // A null service means discovery found nothing, so the action returns before building
            // a call context or contacting anything.
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(GetLicenses));
            }

            // The request gets no values from the HTTP call, so the only caller-specific input the
            // service receives is the call context built next.
            var request = new GetLicenseRequest();
            // Passing the token lets the remote call stop if ASP.NET Core cancels it, for example
            // when the client disconnects.
            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            var response = await service.GetLicenseDetails(request, callContext).ConfigureAwait(false);
            // The list formatter is used because the declared 200 body is a list of LicenseData.
            return FormatListResponse(response, nameof(GetLicenses));
        }

        [HttpPost("assign")]
        [ProducesResponseType(typeof(UamGenericListResponse<UserData>), 200)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
        [ProducesResponseType(401)]
        public async Task<IActionResult> SetUserLicenseType([FromBody] SetUserLicenseTypeRequest request, CancellationToken cancellationToken = default)
        {
            // This is the only action that uses the UAM discovery handle.
            var service = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(SetUserLicenseType));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            // The bound body is forwarded unchanged; this action does no validation of its own.
            var response = await service.UpdateUserLicenseType(request, callContext).ConfigureAwait(false);
            return FormatListResponse(response, nameof(SetUserLicenseType));
        }

        [HttpGet("allocation")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantLicenseDetailsData>), 200)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
        [ProducesResponseType(401)]
        public async Task<IActionResult> GetTenantLicenseInfo(CancellationToken cancellationToken = default)
        {
            var service = await _licennceServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(GetTenantLicenseInfo));
            }

            // As with GetLicenses, the request is built with no input from the HTTP call.
            var request = new GetTenantLicenseInfoRequest();
            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            var response = await service.GetTenantLicenseInfo(request, callContext).ConfigureAwait(false);
            // The single-item formatter is used because the declared 200 body is one
            // TenantLicenseDetailsData.
            return FormatDataResponse(response, nameof(GetTenantLicenseInfo));
        }

        [HttpPost("feature/settings")]
        [ProducesResponseType(typeof(UamGenericResponse<LicenseData>), 200)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
        [ProducesResponseType(401)]
        public async Task<IActionResult> EnableLicenseFeature([FromBody] EnableLicenceFeatureRequest featureEnableSettingsRequest, CancellationToken cancellationToken = default)
        {
            var service = await _licennceServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(EnableLicenseFeature));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            // The body is forwarded as-is, and the result is formatted as a single LicenseData.
            var response = await service.EnableLicenseFeature(featureEnableSettingsRequest, callContext).ConfigureAwait(false);
            return FormatDataResponse(response, nameof(EnableLicenseFeature));
        }

        /// <summary>
        /// The declared 400 carries the same generic LicenseData envelope as the 200, so clients
        /// read errors from that envelope's shape.
        /// </summary>
        [HttpPost]
        [ProducesResponseType(typeof(UamGenericResponse<LicenseData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<LicenseData>), 400)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
        [ProducesResponseType(401)]
        public async Task<IActionResult> CreateLicense([FromBody] LicenseRequest request, CancellationToken cancellationToken = default)
        {
            var service = await _licennceServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ILicenseService)), nameof(CreateLicense));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var response = await service.CreateLicense(request, callContext).ConfigureAwait(false);
            return FormatDataResponse(response, nameof(CreateLicense));
        }

        /// <summary>
        /// The route has no id segment, so the LicenseRequest body alone must identify the license
        /// to update. The 404 is declared for when that license is not found.
        /// </summary>
        [HttpPut]
        [ProducesResponseType(typeof(UamGenericResponse<LicenseData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<LicenseData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<LicenseData>), 404)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
        [ProducesResponseType(401)]
        public async Task<IActionResult> UpdateLicense([FromBody] LicenseRequest request, CancellationToken cancellationToken = default)
        {
            var service = await _licennceServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ILicenseService)), nameof(UpdateLicense));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var response = await service.UpdateLicense(request, callContext).ConfigureAwait(false);
            return FormatDataResponse(response, nameof(UpdateLicense));
        }
    }
}
