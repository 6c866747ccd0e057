using Microsoft.AspNetCore.Mvc;
using CYVITIX.Service.Base.Services.Discovery;
using Microsoft.AspNetCore.Authorization;
using CYVITIX.Service.Base.Services.Context;
using Microsoft.Extensions.Logging;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Uam.Contract.Services;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;
using CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

namespace CYVITIX.Uam.Contract.Controllers;

/// <summary>
/// Controller for tenant phone number management - handles phone number operations for a tenant.
/// </summary>
[Produces("application/json")]
[Route("api/v1/phone")]
[Authorize]
public class TenantPhoneNumberController : ApiController
{
    /// <summary>
    /// The phone number service is looked up on each request instead of being injected directly.
    /// This means any action can find no service available and has to handle that case itself.
    /// </summary>
    private readonly IDiscoverableService<ITenantPhoneNumberService> _tenantPhoneNumberServiceDicovery;
    private readonly IRequestData _requestData;

    /// <summary>
    /// Initializes a new instance of the <see cref="TenantPhoneNumberController"/> class.
    /// </summary>
    /// <param name="tenantPhoneNumberServiceDicovery">The tenant phone number service discovery.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="requestData">The request data accessor.</param>
    public TenantPhoneNumberController(
        IDiscoverableService<ITenantPhoneNumberService> tenantPhoneNumberServiceDicovery,
        ILogger<cyvitix.uam.contract.Controllers.LicenseController> logger,
        IRequestData requestData) : base(logger)
    {
        // The discovery and request data stored here are shared by every action in this
        // controller.
        this._tenantPhoneNumberServiceDicovery = tenantPhoneNumberServiceDicovery;
        _requestData = requestData;
    }


    /// <summary>
    /// Releases (unassigns) a phone number from its current assignment.
    /// </summary>
    /// <param name="request">The release phone number request containing phone number ID(s).</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Phone number update response.</returns>
    [HttpPut("release")]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberUpdateResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> ReleasePhoneNumber([FromBody] ReleasePhoneNumberRequest request, CancellationToken cancellationToken = default)
    {
        // Discovery honours the request's cancellation token, so an aborted request can stop
        // during lookup before any service call is made.
        var service = await this._tenantPhoneNumberServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        // When no service instance is found, the action returns at once with the response
        // documented as 503 and makes no call.
        if (service == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantPhoneNumberService)), nameof(ReleasePhoneNumber));
        }

        // The call context is built only after a service has been found. It carries the
        // cancellation token and the request data into the remote call.
        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        // The request body goes to the service unchanged. Any identifiers it needs, including the
        // phone number ID(s), must be inside it, because this route has no path parameters.
        var response = await service.ReleasePhoneNumber(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(response, nameof(ReleasePhoneNumber));
    }

    /// <summary>
    /// Assigns a phone number to a user.
    /// </summary>
    /// <param name="request">The assign phone number request containing phone number ID(s) and assignment details.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Phone number update response.</returns>
    [HttpPut("assign")]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberUpdateResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> AssignPhoneNumber([FromBody] AssignPhoneNumberRequest request, CancellationToken cancellationToken = default)
    {
        var service = await this._tenantPhoneNumberServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (service == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantPhoneNumberService)), nameof(AssignPhoneNumber));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var response = await service.AssignPhoneNumber(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(response, nameof(AssignPhoneNumber));
    }

    /// <summary>
    /// Adds phone number(s) to a tenant.
    /// </summary>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="request">The request containing phone number(s) to add.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Phone number batch result.</returns>
    [HttpPost("{tenantCode}/phonenumber")]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberBatchResult>), 200)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberBatchResult>), 400)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberBatchResult>), 404)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberBatchResult>), 500)]
    public async Task<IActionResult> AddPhoneNumbersToTenant(
        [FromRoute] string tenantCode,
        [FromBody] AddTenantPhoneNumbersRequest request,
        CancellationToken cancellationToken = default)
    {
        var service = await this._tenantPhoneNumberServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (service == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantPhoneNumberService)), nameof(AddPhoneNumbersToTenant));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var addRequest = new AddTenantPhoneNumbersRequestCommand
        {
            TenantCode = tenantCode,
            PhoneNumbers = request?.PhoneNumbers
        };

        var response = await service.AddTenantPhoneNumbersAsync(addRequest, callContext).ConfigureAwait(false);

        return FormatDataResponse(response, nameof(AddPhoneNumbersToTenant));
    }

    /// <summary>
    /// Updates a tenant's phone number.
    /// </summary>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="phoneNumberId">The phone number ID.</param>
    /// <param name="request">The update request containing the new phone number.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>The updated phone number.</returns>
    [HttpPut("{tenantCode}/phonenumber/{phoneNumberId}")]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberData>), 200)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberData>), 400)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberData>), 404)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberData>), 500)]
    public async Task<IActionResult> UpdateTenantPhoneNumber(
        [FromRoute] string tenantCode,
        [FromRoute] string phoneNumberId,
        [FromBody] UpdateTenantPhoneNumberRequest request,
        CancellationToken cancellationToken = default)
    {
        var service = await this._tenantPhoneNumberServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (service == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantPhoneNumberService)), nameof(UpdateTenantPhoneNumber));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        // The command takes the tenant and number ID from the route, not from the body, so a body
        // cannot redirect the update to another tenant or number. Only the listed body fields are
        // copied, and `request` is read without a null check.
        var updateRequest = new UpdateTenantPhoneNumberRequestCommand
        {
            TenantCode = tenantCode,
            PhoneNumberId = phoneNumberId,
            PhoneNumber = request.PhoneNumber,
            AllocationType = request.AllocationType,
            PhoneType = request.PhoneType,
            IsUsed = request.IsUsed,
            UsedById = request.UsedById,
            UsedByType = request.UsedByType
        };

        var response = await service.UpdateTenantPhoneNumberAsync(updateRequest, callContext).ConfigureAwait(false);

        return FormatDataResponse(response, nameof(UpdateTenantPhoneNumber));
    }

    /// <summary>
    /// Deletes a tenant's phone number by ID.
    /// </summary>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="phoneNumberId">The phone number ID to delete.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>The deleted phone number.</returns>
    [HttpDelete("{tenantCode}/phonenumber/{phoneNumberId}")]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberData>), 200)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberData>), 400)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberData>), 404)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberData>), 500)]
    public async Task<IActionResult> DeleteTenantPhoneNumberById(
        [FromRoute] string tenantCode,
        [FromRoute] string phoneNumberId,
        CancellationToken cancellationToken = default)
    {
        var service = await this._tenantPhoneNumberServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (service == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantPhoneNumberService)), nameof(DeleteTenantPhoneNumberById));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var deleteRequest = new DeleteTenantPhoneNumberByIdRequestCommand
        {
            TenantCode = tenantCode,
            PhoneNumberId = phoneNumberId
        };

        // The tenant and number ID come only from the route, so a delete is always scoped to the
        // tenant in the path.
        var response = await service.DeleteTenantPhoneNumberByIdAsync(deleteRequest, callContext).ConfigureAwait(false);

        return FormatDataResponse(response, nameof(DeleteTenantPhoneNumberById));
    }

    /// <summary>
    /// Retrieves phone number(s) for a tenant with optional filtering, sorting, and pagination.
    /// </summary>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="allocationType">The allocation type filter (optional).</param>
    /// <param name="isUsed">The usage status filter (optional).</param>
    /// <param name="searchTerm">Free-text search term (optional).</param>
    /// <param name="phoneNumber">The phone number to filter by (optional).</param>
    /// <param name="sortBy">The field to sort by (default: PhoneNumber).</param>
    /// <param name="sortDirection">The sort direction (default: ASC).</param>
    /// <param name="pageSize">The number of items per page (default: 100).</param>
    /// <param name="pageOffset">The page offset (default: 0).</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>List of tenant phone numbers.</returns>
    [HttpGet("{tenantCode}/phonenumber")]
    [ProducesResponseType(typeof(UamGenericListResponse<TenantPhoneNumberData>), 200)]
    [ProducesResponseType(typeof(UamGenericListResponse<TenantPhoneNumberData>), 400)]
    [ProducesResponseType(typeof(UamGenericListResponse<TenantPhoneNumberData>), 404)]
    [ProducesResponseType(typeof(UamGenericListResponse<TenantPhoneNumberData>), 500)]
    public async Task<IActionResult> GetTenantPhoneNumbers(
        [FromRoute] string tenantCode,
        [FromQuery] string allocationType,
        [FromQuery] bool? isUsed,
        [FromQuery] string searchTerm,
        [FromQuery] string phoneNumber,
        [FromQuery] string sortBy = "PhoneNumber",
        [FromQuery] string sortDirection = "ASC",
        [FromQuery] int pageSize = 100,
        [FromQuery] int pageOffset = 0,
        CancellationToken cancellationToken = default)
    {
        var service = await this._tenantPhoneNumberServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (service == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantPhoneNumberService)), nameof(GetTenantPhoneNumbers));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        // Filter, sort and paging values go through as received. With no query string the defaults
        // are `PhoneNumber`, `ASC`, page size 100 and offset 0. The controller applies no range or
        // whitelist check, so a zero or negative size or an unknown sort field reaches the service
        // unchanged.
        var getRequest = new GetTenantPhoneNumbersRequestCommand
        {
            TenantCode = tenantCode,
            AllocationType = allocationType,
            IsUsed = isUsed,
            SearchTerm = searchTerm,
            PhoneNumber = phoneNumber,
            SortBy = sortBy,
            SortDirection = sortDirection,
            PageSize = pageSize,
            PageOffset = pageOffset
        };

        var response = await service.GetTenantPhoneNumbersAsync(getRequest, callContext).ConfigureAwait(false);

        // This action uses the list formatter, matching the `UamGenericListResponse` it documents.
        // The other actions return one object and use `FormatDataResponse`.
        return FormatListResponse(response, nameof(GetTenantPhoneNumbers));
    }

    // ========== Twilio Number Sync Endpoints ==========

    /// <summary>
    /// Syncs phone numbers from Twilio that are not yet in the tenant database.
    /// </summary>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Sync result.</returns>
    [HttpGet("{tenantCode}/twilio-sync")]
    [ProducesResponseType(typeof(UamGenericResponse<TwilioNumberSyncResult>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    public async Task<IActionResult> GetTwilioNumberSync(
        [FromRoute] string tenantCode,
        CancellationToken cancellationToken = default)
    {
        var service = await this._tenantPhoneNumberServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantPhoneNumberService)), nameof(GetTwilioNumberSync));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // This GET only asks the service for the sync comparison and stores nothing here. Numbers
        // are added only through the separate import POST below.
        var syncResult = await service.GetTwilioNumberSyncAsync(new TwilioNumberSyncRequest { TenantCode = tenantCode }, callContext).ConfigureAwait(false);
        return FormatDataResponse(syncResult, nameof(GetTwilioNumberSync));
    }

    /// <summary>
    /// Imports Twilio numbers into the tenant database.
    /// </summary>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="request">The import request.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Batch add result.</returns>
    [HttpPost("{tenantCode}/twilio-sync/import")]
    [ProducesResponseType(typeof(UamGenericResponse<TenantPhoneNumberBatchResult>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    public async Task<IActionResult> ImportTwilioNumbers(
        [FromRoute] string tenantCode,
        [FromBody] ImportTwilioNumbersRequest request,
        CancellationToken cancellationToken = default)
    {
        var service = await this._tenantPhoneNumberServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantPhoneNumberService)), nameof(ImportTwilioNumbers));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // A missing body becomes an empty request so the import call still gets an object, and the
        // tenant code from the route is written over whatever the body carried. The route value is
        // therefore always the tenant that is used.
        request ??= new ImportTwilioNumbersRequest();
        request.TenantCode = tenantCode;
        var result = await service.ImportTwilioNumbersAsync(request, callContext).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(ImportTwilioNumbers));
    }

    /// <summary>
    /// Configures the webhook for a Twilio number.
    /// </summary>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="numberSid">The Twilio Number SID.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Webhook result.</returns>
    [HttpPost("{tenantCode}/twilio-sync/webhook/{numberSid}")]
    [ProducesResponseType(typeof(UamGenericResponse<TwilioNumberWebhookResult>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    public async Task<IActionResult> ConfigureTwilioNumberWebhook(
        [FromRoute] string tenantCode,
        [FromRoute] string numberSid,
        CancellationToken cancellationToken = default)
    {
        var service = await this._tenantPhoneNumberServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantPhoneNumberService)), nameof(ConfigureTwilioNumberWebhook));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // The SID from the route is passed on unchanged. Its format is not checked in this
        // controller.
        var result = await service.ConfigureTwilioNumberWebhookAsync(new ConfigureTwilioNumberWebhookUamRequest { TenantCode = tenantCode, NumberSid = numberSid }, callContext).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(ConfigureTwilioNumberWebhook));
    }

    /// <summary>
    /// Transfers Twilio numbers between subaccounts.
    /// </summary>
    /// <param name="request">The transfer request.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Transfer result.</returns>
    [HttpPost("twilio-transfer")]
    [ProducesResponseType(typeof(UamGenericResponse<TwilioNumberTransferResult>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    public async Task<IActionResult> TransferTwilioNumber(
        [FromBody] TransferTwilioNumberUamRequest request,
        CancellationToken cancellationToken = default)
    {
        var service = await this._tenantPhoneNumberServiceDicovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (service == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantPhoneNumberService)), nameof(TransferTwilioNumber));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // This route has no tenant segment, so everything the transfer needs comes from the body.
        // A missing body is replaced by an empty request rather than a null being sent to the
        // service.
        var result = await service.TransferTwilioNumberAsync(request ?? new TransferTwilioNumberUamRequest(), callContext).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(TransferTwilioNumber));
    }
}
