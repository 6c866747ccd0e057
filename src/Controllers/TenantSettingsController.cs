using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Http;
using ProtoBuf.Grpc;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;
using CYVITIX.Uam.Contract.Models.TenantSettingsRequests;
using CYVITIX.Uam.Contract.Services;

namespace cyvitix.uam.contract.Controllers
{
    /// <summary>
    /// Controller for tenant operations.
    /// Converts REST calls to gRPC calls to cyvitix.service.uam.
    /// </summary>
    [Produces("application/json")]
    [Route("api/v1/tenant")]
    [Authorize]
    public class TenantSettingsController : ApiController
    {
        /// <summary>
        /// Every action resolves the service instance through this discovery wrapper on each
        /// request. Nothing is cached in the controller, so each request can land on a different
        /// back-end instance.
        /// </summary>
        private readonly IDiscoverableService<ITenantSettingsService> _tenantSettingsServiceDiscovery;
        private readonly IRequestData _requestData;

        /// <summary>
        /// Initializes a new instance of the <see cref="TenantSettingsController" /> class.
        /// </summary>
        /// <param name="tenantSettingsServiceDiscovery">The tenant settings service discovery.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="requestData">The request context data.</param>
        public TenantSettingsController(
            IDiscoverableService<ITenantSettingsService> tenantSettingsServiceDiscovery,
            ILogger<TenantSettingsController> logger,
            IRequestData requestData)
            : base(logger)
        {
            this._tenantSettingsServiceDiscovery = tenantSettingsServiceDiscovery;
            this._requestData = requestData;
        }

        /// <summary>
        /// Returns the tenant with the provided tenant code.
        /// </summary>
        /// <param name="tenantCode">The tenant code to use to find the tenant.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant.</returns>
        /// <response code="200">Returns the tenant.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpGet("settings/{tenantCode?}")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> GetTenantById(
            [FromRoute] string? tenantCode = null,
            CancellationToken cancellationToken = default)
        {
            // A null, empty or whitespace route value falls back to the caller's tenant code from
            // the request context. So GET settings/ and GET settings/%20 both read the caller's
            // own tenant, while GET settings/abc reads tenant "abc".
            string resolvedTenantCode = !string.IsNullOrWhiteSpace(tenantCode) ? tenantCode : _requestData.TenantCode;

            // This is reached only when neither the route nor the request context supplies a code.
            // It answers before service discovery, so no back-end instance is looked up for a
            // request that cannot be served.
            if (string.IsNullOrWhiteSpace(resolvedTenantCode))
            {
                return this.BadRequest("Tenant code is required.");
            }

            // Discovery can return null. Every action checks for that and answers with a
            // service-not-available response without calling the back end.
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.GetTenantById));
            }

            // Each back-end call gets the request data and this request's cancellation token, so
            // an aborted HTTP request can also cancel the downstream call.
            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var request = new GetTenantSettingsRequest
            {
                TenantCode = resolvedTenantCode,
            };

            var response = await serviceInstance.GetTenantSettingsAsync(request, callContext)
                .ConfigureAwait(false);

            // Data responses go through FormatDataResponse. The action-definition endpoints use
            // FormatListResponse, which matches their list response types.
            return this.FormatDataResponse(response, nameof(this.GetTenantById));
        }

        /// <summary>
        /// Returns a list of phone numbers for a tenant.
        /// </summary>
        /// <param name="tenantCode">The tenant code to use to find the tenant.</param>
        /// <param name="allocationType">The allocation type to filter by.</param>
        /// <param name="isUsed">Filter by used status.</param>
        /// <param name="skip">The number of records to skip.</param>
        /// <param name="top">The number of records to take.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant phone number list.</returns>
        /// <response code="200">Returns the tenant phone number list.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpGet("{tenantCode}/phonenumber")]
        [ProducesResponseType(typeof(UamGenericResponse<GetTenantPhoneNumbersData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<GetTenantPhoneNumbersData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<GetTenantPhoneNumbersData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<GetTenantPhoneNumbersData>), 500)]
        public async Task<IActionResult> GetTenantPhoneNumbers(
            [FromRoute] string tenantCode,
            [FromQuery] string? allocationType,
            [FromQuery] bool? isUsed,
            [FromQuery] int skip = 0,
            [FromQuery] int top = 100,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.GetTenantPhoneNumbers));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            // Skip and top are passed on unchanged, with no range check in this controller.
            // Leaving both out asks for the first 100 records; skip=200 and top=50 asks for
            // records 201 to 250. A filter missing from the query is passed on as null.
            var request = new GetTenantPhoneNumbersRequest
            {
                TenantCode = tenantCode,
                Skip = skip,
                Top = top,
                IsUsed = isUsed,
                AllocationType = allocationType,
            };

            var response = await serviceInstance.GetTenantPhoneNumbersAsync(request, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.GetTenantPhoneNumbers));
        }

        /// <summary>
        /// Returns a list of phone numbers for a tenant.
        /// </summary>
        /// <param name="clientType">The client type to filter by.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant phone number list.</returns>
        /// <response code="200">Returns the tenant phone number list.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpGet("DialOutOptions")]
        [ProducesResponseType(typeof(UamGenericResponse<GetTenantPhoneNumbersData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<GetTenantPhoneNumbersData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<GetTenantPhoneNumbersData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<GetTenantPhoneNumbersData>), 500)]
        public async Task<IActionResult> GetDialOutPhoneNumbers(
            [FromQuery] string? clientType = "Pbx",
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.GetDialOutPhoneNumbers));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            // The phone-number request type is reused here with only ClientType set. TenantCode,
            // Skip, Top and the filters keep whatever defaults the request type gives them.
            // Leaving clientType out of the query sends "Pbx".
            var request = new GetTenantPhoneNumbersRequest
            {
                ClientType = clientType,
            };

            var response = await serviceInstance.GetDialOutNumbersAsync(request, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.GetDialOutPhoneNumbers));
        }

        /// <summary>
        /// Removes company logo of a tenant.
        /// </summary>
        /// <param name="tenantCode">The tenant code to use to find the tenant to update.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant.</returns>
        /// <response code="200">If the tenant is updated and returns the tenant.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpDelete("settings/{tenantCode}/logo")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> DeleteCompanyLogo(
            [FromRoute] string tenantCode,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.DeleteCompanyLogo));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            // The tenant code comes from the route. The request body is not read for this delete.
            var request = new DeleteCompanyLogoRequest
            {
                TenantCode = tenantCode,
            };

            var response = await serviceInstance.DeleteCompanyLogoAsync(request, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.DeleteCompanyLogo));
        }

        /// <summary>
        /// Creates tenant settings and company-level call settings for onboarding.
        /// </summary>
        /// <param name="request">The create tenant settings request payload.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant settings response payload.</returns>
        /// <response code="200">If the tenant settings are created and returns the payload.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist when required.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpPost("settings")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> CreateTenantSettings(
            [FromForm] CreateTenantSettingsRequest request,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.CreateTenantSettings));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            // The form-bound payload is passed on as-is, with no mapping, so its fields must match
            // what the service contract expects.
            var response = await serviceInstance.CreateTenantSettingsAsync(request, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.CreateTenantSettings));
        }

        /// <summary>
        /// Updates the tenant.
        /// </summary>
        /// <param name="request">The update request payload.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant.</returns>
        /// <response code="200">If the tenant is updated and returns the tenant.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpPut("settings")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> UpdateTenantById(
            [FromBody] UpdateTenantSettingsRequest request,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.UpdateTenantById));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            // Only Tenant and CallSettings are copied into the command. Any other field added to
            // the request body has to be mapped here, or it is dropped.
            var command = new UpdateTenantSettingsRequestCommand
            {
                TenantSettings = request.Tenant,
                CallSettings = request.CallSettings,
            };

            var response = await serviceInstance.UpdateTenantSettings(command, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.UpdateTenantById));
        }

        /// <summary>
        /// Sets the active tenant voicemail.
        /// </summary>
        /// <param name="tenantId">The tenant id to use to find the tenant to update.</param>
        /// <param name="voicemailId">The tenant voicemail to use to find the record.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant.</returns>
        /// <response code="200">If the tenant is updated and returns the tenant.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpPost("{tenantId}/voicemail/{voicemailId}/active")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> SetActiveVoicemail(
            [FromRoute] string tenantId,
            [FromRoute] string voicemailId,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.SetActiveVoicemail));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            // The voicemail routes use the tenant id, not the tenant code, and are not under
            // settings/. So the route value has to be the id form that the service expects.
            var request = new SetActiveVoicemailTenantRequest
            {
                TenantId = tenantId,
                VoicemailId = voicemailId,
            };

            var response = await serviceInstance.SetActiveVoicemailAsync(request, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.SetActiveVoicemail));
        }

        /// <summary>
        /// Updates the business hours for the tenant.
        /// </summary>
        /// <param name="tenantCode">The tenant code to use to find the tenant to update.</param>
        /// <param name="request">The update request payload.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant.</returns>
        /// <response code="200">If the tenant is updated and returns the tenant.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpPut("settings/{tenantCode}/businesshours")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> UpdateBusinessHours(
            [FromRoute] string tenantCode,
            [FromBody] UpdateBusinessHoursRequest request,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.UpdateBusinessHours));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            // The tenant code always comes from the route, never from the body. The body supplies
            // only the time slots and the local time-zone id.
            var command = new UpdateBusinessHoursRequestCommand
            {
                TenantCode = tenantCode,
                Timeslots = request.TimeSlots,
                LocalTimezoneId = request.LocalTimezoneId,
            };

            var response = await serviceInstance.UpdateBusinessHoursAsync(command, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.UpdateBusinessHours));
        }

        /// <summary>
        /// Updates the sms header for the tenant.
        /// </summary>
        /// <param name="tenantCode">The tenant code to use to find the tenant to update.</param>
        /// <param name="request">The update request payload.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant.</returns>
        /// <response code="200">If the tenant is updated and returns the tenant.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpPut("settings/{tenantCode}/sms")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> UpdateSmsHeader(
            [FromRoute] string tenantCode,
            [FromBody] UpdateSmsHeaderRequest request,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.UpdateSmsHeader));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            // Id comes from the body and the tenant code from the route. A client therefore cannot
            // redirect the update to another tenant through the body.
            var command = new UpdateSmsHeaderRequestCommand
            {
                Id = request.Id,
                TenantCode = tenantCode,
                SmsHeader = request.SmsHeader,
            };

            var response = await serviceInstance.UpdateSmsHeaderAsync(command, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.UpdateSmsHeader));
        }

        /// <summary>
        /// Updates the user statuses for the tenant.
        /// </summary>
        /// <param name="tenantCode">The tenant code to use to find the tenant to update.</param>
        /// <param name="request">The update request payload.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant.</returns>
        /// <response code="200">If the tenant is updated and returns the tenant.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [Obsolete("User statuses are managed by cyvitix.twilio call-flow statuses.")]
        [HttpPut("settings/{tenantCode}/status")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> UpdateUserStatuses(
            [FromRoute] string tenantCode,
            [FromBody] UpdateUserStatusesRequest request,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.UpdateUserStatuses));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            // As with the SMS header, the tenant code comes only from the route and the record id
            // from the body.
            var command = new UpdateUserStatusesRequestCommand
            {
                Id = request.Id,
                TenantCode = tenantCode,
                UserStatuses = request.UserStatuses,
            };

            // This is set before the back-end call, so the header is already on the response
            // whatever the service answers. Moving it below the await would leave it off any
            // response that fails before this point.
            this.Response.Headers["Deprecation"] = "true";

            var response = await serviceInstance.UpdateUserStatusesAsync(command, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.UpdateUserStatuses));
        }

        /// <summary>
        /// Updates the tenant.
        /// </summary>
        /// <param name="tenantCode">The tenant code to use to find the tenant to update.</param>
        /// <param name="request">The update request payload.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant.</returns>
        /// <response code="200">If the tenant is updated and returns the tenant.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpPut("settings/{tenantCode}/logo")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> UpdateCompanyLogo(
            [FromRoute] string tenantCode,
            [FromForm] UpdateCompanyLogoRequest request,
            CancellationToken cancellationToken = default)
        {
            var tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (tenantSettingsService == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.UpdateCompanyLogo));
            }

            // This action uses the file-upload call context instead of ConfigureCallContext. The
            // logo bytes go in the command, so the call context is the only thing that differs
            // from the other actions.
            CallContext context = ConfigureFileUploadContext(_requestData, cancellationToken);
            // The client-supplied file name is passed on unchanged as FileNameHeader. This
            // controller does not clean it.
            var fileName = request.Logo.FileName;

            // Read the file data into a byte array
            using (var stream = request.Logo.OpenReadStream())
            using (var memoryStream = new MemoryStream())
            {
                // The whole logo is buffered in memory, and ToArray makes a second copy. A 5 MB
                // upload therefore holds about 10 MB until the response is built.
                await stream.CopyToAsync(memoryStream, cancellationToken).ConfigureAwait(false);
                // Id comes from the form and the tenant code from the route. The command carries
                // the raw bytes rather than the uploaded file object.
                var command = new UpdateCompanyLogoRequestCommand
                {
                    Id = request.Id,
                    TenantCode = tenantCode,
                    Logo = memoryStream.ToArray(),
                    FileNameHeader = fileName,
                };

                // The response is built inside the using block, so both streams stay open until
                // the back-end call has finished and are disposed afterwards.
                var response = await tenantSettingsService.UpdateCompanyLogoAsync(command, context)
                    .ConfigureAwait(false);

                return this.FormatDataResponse(response, nameof(this.UpdateCompanyLogo));
            }
        }

        /// <summary>
        /// Returns a list of Action definitions.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A list of Action definitions.</returns>
        /// <response code="200">Returns the list of Action definitions.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If Action definitions do not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpGet("actions")]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 200)]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 400)]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 404)]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 500)]
        public async Task<IActionResult> GetActionDefinitions(
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return this.FormatResponse(
                    new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)),
                    nameof(this.GetActionDefinitions));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            // Only one page is requested: a null continuation token starts at the beginning, and
            // no later page is fetched. At most 100 definitions come back from this endpoint,
            // whatever the service holds.
            var request = new GetActionDefinitionRequest
            {
                ContinuationToken = null,
                RequestedItems = 100,
            };

            var response = await serviceInstance.GetActionDefinitionsAsync(request, callContext)
                .ConfigureAwait(false);

            return this.FormatListResponse(response, nameof(this.GetActionDefinitions));
        }

        /// <summary>
        /// Creates a list of Action definitions in bulk.
        /// </summary>
        /// <param name="request">The request context.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A list of created Action definitions.</returns>
        /// <response code="200">Returns the list of created Action definitions.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpPost("actions")]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 200)]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 400)]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 404)]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 500)]
        public async Task<IActionResult> CreateActionDefinitions(
            [FromBody] CreateActionDefinitionRequest request,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return this.FormatResponse(
                    new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)),
                    nameof(this.CreateActionDefinitions));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            // The bulk payload is passed on without mapping. The list response wraps whatever the
            // service returns for the created items.
            var response = await serviceInstance.CreateActionDefinitionsAsync(request, callContext)
                .ConfigureAwait(false);

            return this.FormatListResponse(response, nameof(this.CreateActionDefinitions));

        }

        /// <summary>
        /// Updates a list of Action definitions in bulk.
        /// </summary>
        /// <param name="request">The request context.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A list of updated Action definitions.</returns>
        /// <response code="200">Returns the list of updated Action definitions.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If Action definitions do not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpPut("actions")]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 200)]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 400)]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 404)]
        [ProducesResponseType(typeof(UamGenericListResponse<ActionDefinitionData>), 500)]
        public async Task<IActionResult> UpdateActionDefinitions(
            [FromBody] UpdateBulkActionDefinitionsRequest request,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return this.FormatResponse(
                    new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)),
                    nameof(this.UpdateActionDefinitions));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            // As with create, the bulk update payload goes to the service as it was received.
            var response = await serviceInstance.UpdateActionDefinitionsAsync(request, callContext)
                .ConfigureAwait(false);

            return this.FormatListResponse(response, nameof(this.UpdateActionDefinitions));
        }

        /// <summary>
        /// Deletes the tenant voicemail.
        /// </summary>
        /// <param name="tenantId">The tenant id to use to find the tenant to update.</param>
        /// <param name="voicemailId">The tenant voicemail to use to find the record.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A tenant.</returns>
        /// <response code="200">If the tenant is updated and returns the tenant.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If tenant does not exist.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpDelete("{tenantId}/voicemail/{voicemailId}")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> DeleteVoicemail(
            [FromRoute] string tenantId,
            [FromRoute] string voicemailId,
            CancellationToken cancellationToken = default)
        {
            var serviceInstance = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (serviceInstance == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.DeleteVoicemail));
            }

            var callContext = ConfigureCallContext(_requestData, cancellationToken);

            // This uses the same tenant-id and voicemail-id pair as the set-active route, so the
            // two routes name a voicemail the same way.
            var request = new DeleteTenantVoicemailRequest
            {
                TenantId = tenantId,
                VoicemailId = voicemailId,
            };

            var response = await serviceInstance.DeleteVoicemailAsync(request, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.DeleteVoicemail));
        }

        /// <summary>
        /// Uploads the tenant voicemail.
        /// </summary>
        /// <param name="tenantId">The tenant to add .</param>
        /// <param name="request">The voicemail send in the get file.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A query response with the Users a list.</returns>
        /// <response code="200">If the request is valid and returns a list of user tenants.</response>
        /// <response code="400">If the request is invalid.</response>
        /// <response code="404">If user does not exist or the tenant.</response>
        /// <response code="500">If an unacceptable error occured.</response>
        [HttpPost("{tenantId}/voicemail")]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
        [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
        public async Task<IActionResult> UploadVoicemail(
            [FromRoute] string tenantId,
            [FromForm] UploadTenantVoicemailWebRequest request,
            CancellationToken cancellationToken = default)
        {
            var tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (tenantSettingsService == null)
            {
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(this.UploadVoicemail));
            }

            var uploadRequest = new UploadTenantVoicemailRequestCommand
            {
                TenantId = tenantId,
                EnableVoicemail = request.EnableVoicemail,
                DurationInSeconds = request.DurationInSeconds,
                VoicemailDialTimeoutInSeconds = request.VoicemailDialTimeoutInSeconds,
                DataFileName = request.Voicemail?.FileName ?? string.Empty,
            };

            // A null or zero-length file leaves Voicemail unset, so EnableVoicemail and the two
            // timeouts can be changed without sending new audio. A zero-length file still passes
            // its name into DataFileName, so the command can carry a file name with no data.
            if (request.Voicemail is { Length: > 0 })
            {
                // The stream is disposed when this block ends, and the buffered copy is taken
                // before that. Anything that reads request.Voicemail after this point has to open
                // it again.
                await using var readStream = request.Voicemail.OpenReadStream();
                // The file is buffered fully in memory before the call, so memory use grows with
                // the size of the upload.
                using var copy = new MemoryStream();
                await readStream.CopyToAsync(copy, cancellationToken).ConfigureAwait(false);
                uploadRequest.Voicemail = copy.ToArray();
            }

            // The call context is built after buffering, but the same cancellation token already
            // covers the copy above. A cancelled request stops during the read and never reaches
            // the service.
            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var response = await tenantSettingsService.UploadVoicemailAsync(uploadRequest, callContext)
                .ConfigureAwait(false);

            return this.FormatDataResponse(response, nameof(this.UploadVoicemail));
        }
    }
}
