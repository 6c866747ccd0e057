using Asp.Versioning;
using Grpc.Core;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using ProtoBuf.Grpc;

using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.TenantSettingsRequests;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;

namespace CYVITIX.Uam.Contract.Controllers.v2;

/// <summary>
/// REST API Controller for Tenant Settings operations
/// </summary>
/// <param name="tenantSettingsServiceDiscovery">Tenant Settings Service</param>
/// <param name="logger">Logger</param>
/// <param name="requestData">HTTP request data</param>
[ApiVersion("2.0")]
[Route("api/v2/tenant-settings")]
[Authorize(Policy = "Guardian.Scope.Admin")]
public class TenantSettingsController(
    IDiscoverableService<ITenantSettingsService> tenantSettingsServiceDiscovery,
    ILogger<TenantSettingsController> logger,
    IRequestData requestData)
    : ApiController(logger)
{
    /// <summary>
    /// The field keeps the discovery wrapper rather than a resolved service, so each request
    /// resolves a backend afresh and can see one appear or disappear between calls.
    /// </summary>
    private readonly IDiscoverableService<ITenantSettingsService> _tenantSettingsServiceDiscovery = tenantSettingsServiceDiscovery;
    /// <summary>
    /// Request data is read on every call to build the call context sent to the backend.
    /// </summary>
    private readonly IRequestData _requestData = requestData;

    /// <summary>
    /// Retrieve a list of all tenant record summaries.
    /// </summary>
    /// <remarks>
    /// You can retrieve the list of tenants made available to you by providing
    /// the start number for the list via the start_index field and number of records to return via the a_count field. Setting
    /// the a_count value to -1 will return all of the records from start_index.
    /// </remarks>
    /// <param name="request">The request object containing pagination parameters (start_index and a_count) and search query (search_field and search_term).</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An IActionResult containing the list of available tenants.
    /// </returns>
    [HttpGet("tenants")]
    [ProducesResponseType(typeof(ObjectResponse<TenantListResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetAvailableTenantsAsync([FromQuery] TenantListRequest request, CancellationToken cancellationToken = default)
    {
        // Every action first resolves the backend through discovery. A null result means no
        // instance is available, and the action returns a ServiceNotAvaliableResponse before
        // building a call context or touching the request.
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(GetAvailableTenantsAsync));
        }

        // The call context is built from the current request data and the request's cancellation
        // token, so caller details and cancellation flow through to the backend call.
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        TenantListResponse? response = await tenantSettingsService.GetAvailableTenantsAsync(request, context).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetAvailableTenantsAsync));
    }

    /// <summary>
    /// Retrieve a list of clients.
    /// </summary>
    /// <param name="request">The request object containing pagination parameters.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel the request.
    /// </param>
    /// <returns>An IActionResult containing the list of available clients.</returns>
    /// <response code="200">Successfully retrieved clients list</response>
    /// <response code="401">Unauthorized</response>
    /// <response code="503">Service unavailable</response>
    [HttpGet("clients")]
    [ProducesResponseType(typeof(ObjectResponse<GetClientsResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetClientsAsync([FromQuery] GetClientsRequest request, CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(GetClientsAsync));
        }

        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        GetClientsResponse? response = await tenantSettingsService.GetClientsAsync(request, context).ConfigureAwait(false);

        return FormatResponse(response, nameof(GetClientsAsync));
    }

    /// <summary>
    /// Retrieve a tenant based on the code.
    /// </summary>
    /// <remarks>
    /// You can retrieve a tenant by tenant code.
    /// </remarks>
    /// <param name="tenantCode">Tenant Code.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully retrieved the tenant</response>
    /// <response code="400">Bad Request</response>
    /// <response code="404">Tenant not found</response>
    /// <response code="500">Internal server error occured</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the tenant record.
    /// </returns>
    [HttpGet("{tenantCode}")]
    [ProducesResponseType(typeof(UamGenericResponse<TenantDetailsData>), 200)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantDetailsData>), 400)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantDetailsData>), 404)]
    [ProducesResponseType(typeof(UamGenericResponse<TenantDetailsData>), 500)]
    public async Task<IActionResult> GetTenantById([FromRoute] string tenantCode, CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(GetTenantById));
        }

        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        // Requests for tenant-scoped reads are built on the server from the route value alone, so
        // no body or query can alter the target.
        GetTenantSettingsRequest request = new()
        {
            TenantCode = tenantCode
        };

        UamGenericResponse<TenantDetailsData> response = await tenantSettingsService.GetTenantDetailsAsync(request, context).ConfigureAwait(false);

        // Data responses go through FormatDataResponse, while the list endpoints and the
        // service-unavailable path use FormatResponse.
        return FormatDataResponse(response, nameof(GetTenantById));
    }

    /// <summary>
    /// Create a new tenant.
    /// </summary>
    /// <remarks>
    /// The response will return the ID of the newly created tenant. Store this for future operations.
    /// </remarks>
    /// <param name="request">Create Tenant Request.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully added</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the created tenant ID.
    /// </returns>
    [HttpPost]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> CreateTenant([FromBody] CreateTenantRequest request, CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(CreateTenant));
        }

        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.CreateTenantAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(CreateTenant));
    }

    /// <summary>
    /// Delete an existing tenant.
    /// </summary>
    /// <remarks>
    /// You can delete a tenant. The response will return the ID of the deleted tenant.
    /// </remarks>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully deleted</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the deleted tenant ID.
    /// </returns>
    [HttpDelete("{tenant_code}")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> DeleteTenant(
        string tenant_code,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(DeleteTenant));
        }

        CallContext context = ConfigureCallContext(_requestData, cancellationToken);
        // Deletion is identified only by the route segment, and the request carries no other
        // fields.
        DeleteTenantRequest request = new()
        {
            TenantCode = tenant_code
        };

        UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.DeleteTenantAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(DeleteTenant));
    }

    /// <summary>
    /// Update tenant CRM details.
    /// </summary>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="request">Details to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the updated tenant ID.
    /// </returns>
    [HttpPatch("{tenant_code}/crm-details")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateCrmDetails(
        string tenant_code,
        [FromBody] UpdateTenantCrmDetailsRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateCrmDetails));
        }

        // The route tenant code always replaces whatever TenantCode arrived in the body, so a body
        // cannot point the update at a different tenant than the URL. The same assignment appears
        // in each update action.
        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateTenantCrmDetailsAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(UpdateCrmDetails));
    }

    /// <summary>
    /// Update tenant allowed country codes.
    /// </summary>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="request">Details to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the updated tenant ID.
    /// </returns>
    [HttpPatch("{tenant_code}/allowed-country-codes")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateAllowedCountryCodes(
        string tenant_code,
        [FromBody] UpdateTenantCountryCodesRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateAllowedCountryCodes));
        }

        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateTenantCountryCodesAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(UpdateAllowedCountryCodes));
    }

    /// <summary>
    /// Update tenant voicemail settings.
    /// </summary>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="request">Details to update (includes optional audio file).</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the updated tenant ID.
    /// </returns>
    [HttpPatch("{tenant_code}/voicemail")]
    [Consumes("multipart/form-data")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateVoicemailSettings(
        string tenant_code,
        [FromForm] UpdateTenantVoicemailRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateVoicemailSettings));
        }

        // Form binding is guarded here, unlike the other multipart actions, so a missing form
        // still yields a request object before the route code and file are read from it.
        request ??= new UpdateTenantVoicemailRequest();
        // The route segment always overwrites any TenantCode bound from the form, so the URL
        // decides which tenant is changed.
        request.TenantCode = tenant_code;
        IFormFile? audioFile = request.AudioFile;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        try
        {
            byte[]? audioBytes = null;
            // Zero-length files are treated the same as no file, so an empty part never reaches
            // validation or the backend.
            if (audioFile is not null && audioFile.Length > 0)
            {
                audioBytes = await ProcessAudioFileAsync(audioFile, cancellationToken).ConfigureAwait(false);
            }

            // The file name is resolved only when a non-empty file was sent. With no file, or a
            // zero-length one, both the bytes and the name stay null, so the command carries no
            // audio, whatever DataFileName the client supplied.
            string? dataFileName = audioFile is not null && audioFile.Length > 0
                ? Helpers.VoicemailFileNameHelper.ResolveForUpload(request.DataFileName, audioFile.FileName, null)
                : null;

            if (dataFileName is not null)
            {
                // The resolved name also travels as a request header alongside the command's
                // DataFileName. The null-conditional means the header is silently skipped when the
                // context has no header collection, and only the command field remains.
                context.RequestHeaders?.Add("X-VoicemailFileName", dataFileName);
            }

            UpdateTenantVoicemailCommand model = new()
            {
                AudioFile = audioBytes,
                TenantCode = request.TenantCode,
                EnableVoicemail = request.EnableVoicemail,
                AudioMessage = request.AudioMessage,
                DataFileName = dataFileName
            };

            UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateTenantVoicemailAsync(model, context).ConfigureAwait(false);
            return FormatDataResponse(result, nameof(UpdateVoicemailSettings));
        }
        catch (InvalidOperationException ex)
        {
            return FormatResponse(new UamGenericResponse<UpdateTenantResponse>(new GrpcError
            {
                Title = "Invalid voicemail audio",
                Details = ex.Message,
                ErrorCode = "InvalidInput"
            }), nameof(UpdateVoicemailSettings));
        }
        catch (Exception ex) when (ex is not RpcException)
        {
            return FormatResponse(new UamGenericResponse<UpdateTenantResponse>(new GrpcError
            {
                Title = "FileUpload Exception",
                Details = "The voicemail file could not be processed.",
                ErrorCode = "InvalidInput"
            }), nameof(UpdateVoicemailSettings));
        }
    }

    /// <summary>
    /// Update tenant call settings.
    /// </summary>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="request">Details to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the updated tenant ID.
    /// </returns>
    [HttpPatch("{tenant_code}/call-settings")]
    [Consumes("multipart/form-data")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateCallSettings(
        string tenant_code,
        [FromForm] UpdateTenantCallSettingsRequest request,
        CancellationToken cancellationToken = default)
    {
        // Call settings are bound from a multipart form but forwarded as-is. No file is read or
        // validated in this action.
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateCallSettings));
        }

        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateTenantCallSettingsAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(UpdateCallSettings));
    }

    /// <summary>
    /// Update call waiting settings for a tenant.
    /// </summary>
    /// <param name="tenant_code">The tenant code.</param>
    /// <param name="request">The call waiting settings to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <returns>An IActionResult containing the update result.</returns>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    [HttpPatch("{tenant_code}/call-waiting")]
    [Consumes("multipart/form-data")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateCallWaitingSettings(
        string tenant_code,
        [FromForm] UpdateCallWaitingSettingsRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateCallWaitingSettings));
        }

        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        try
        {
            // Process audio file if present
            byte[]? audioBytes = null;
            // Each file's name comes from the helper's validation rather than straight from the
            // upload, and it is set only together with its bytes, so a name is never sent without
            // audio.
            string? audioFileName = null;

            // The conditional access runs after request.TenantCode has already been assigned, so a
            // null request would have thrown before this point.
            if (request?.AudioFile is not null && request.AudioFile.Length > 0)
            {
                (audioBytes, audioFileName) = await Helpers.TenantCallAudioFileHelper.ReadAndValidateAsync(request.AudioFile, cancellationToken).ConfigureAwait(false);
            }

            byte[]? musicAudioBytes = null;
            string? musicFileName = null;
            if (request?.MusicFile is not null && request.MusicFile.Length > 0)
            {
                (musicAudioBytes, musicFileName) = await Helpers.TenantCallAudioFileHelper.ReadAndValidateAsync(request.MusicFile, cancellationToken).ConfigureAwait(false);
            }

            // Convert API request to contract model
            UpdateCallWaitingSettingsCommand model = new()
            {
                AudioFile = audioBytes,
                AudioFileName = audioFileName,
                MusicFile = musicAudioBytes,
                MusicFileName = musicFileName,
                TenantCode = request?.TenantCode,
                Message = request?.Message,
                TimeOutInSeconds = request?.TimeOutInSeconds ?? 0,
            };

            UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateCallWaitingSettingsAsync(model, context).ConfigureAwait(false);
            return FormatDataResponse(result, nameof(UpdateCallWaitingSettings));
        }
        catch (InvalidOperationException ex)
        {
            return FormatResponse(new UamGenericResponse<UpdateTenantResponse>(new GrpcError
            {
                Title = "FileUpload Exception",
                Details = ex.Message,
                ErrorCode = "InvalidInput"
            }), nameof(UpdateCallWaitingSettings));
        }
        catch (Exception ex) when (ex is not RpcException)
        {
            return FormatResponse(new UamGenericResponse<UpdateTenantResponse>(new GrpcError
            {
                Title = "FileUpload Exception",
                Details = ex.Message,
                ErrorCode = "InvalidInput"
            }), nameof(UpdateCallWaitingSettings));
        }
    }

    /// <summary>
    /// Update call hold settings for a tenant.
    /// </summary>
    /// <param name="tenant_code">The tenant code.</param>
    /// <param name="request">The call hold settings to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <returns>An IActionResult containing the update result.</returns>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    [HttpPatch("{tenant_code}/call-hold")]
    [Consumes("multipart/form-data")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateCallHoldSettings(
        string tenant_code,
        [FromForm] UpdateCallHoldSettingsRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateCallHoldSettings));
        }

        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        try
        {
            // Process audio file if present.
            byte[]? audioBytes = null;
            string? audioFileName = null;

            // Only the single message audio is handled here. Unlike call waiting, hold has no
            // music file.
            if (request?.AudioFile is not null && request.AudioFile.Length > 0)
            {
                (audioBytes, audioFileName) = await Helpers.TenantCallAudioFileHelper.ReadAndValidateAsync(request.AudioFile, cancellationToken).ConfigureAwait(false);
            }

            // Convert API request to contract model
            UpdateCallHoldSettingsCommand model = new()
            {
                AudioFile = audioBytes,
                AudioFileName = audioFileName,
                Message = request.Message,
                TenantCode = request.TenantCode
            };

            UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateCallHoldSettingsAsync(model, context).ConfigureAwait(false);
            return FormatDataResponse(result, nameof(UpdateCallHoldSettings));
        }
        catch (InvalidOperationException ex)
        {
            return FormatResponse(new UamGenericResponse<UpdateTenantResponse>(new GrpcError
            {
                Title = "FileUpload Exception",
                Details = ex.Message,
                ErrorCode = "InvalidInput"
            }), nameof(UpdateCallHoldSettings));
        }
        catch (Exception ex) when (ex is not RpcException)
        {
            return FormatResponse(new UamGenericResponse<UpdateTenantResponse>(new GrpcError
            {
                Title = "FileUpload Exception",
                Details = ex.Message,
                ErrorCode = "InvalidInput"
            }), nameof(UpdateCallHoldSettings));
        }
    }

    /// <summary>
    /// Update auto attendant settings for a tenant.
    /// </summary>
    /// <param name="tenant_code">The tenant code.</param>
    /// <param name="request">The auto attendant settings to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <returns>An IActionResult containing the update result.</returns>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    [HttpPatch("{tenant_code}/auto-attendant")]
    [Consumes("multipart/form-data")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateAutoAttendantSettings(
        string tenant_code,
        [FromForm] UpdateAutoAttendantSettingsRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateAutoAttendantSettings));
        }

        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        try
        {
            // Process welcome audio file if present
            byte[]? welcomeAudioBytes = null;
            string? welcomeAudioFileName = null;

            // The welcome and menu files are validated independently, and the first failure stops
            // the update before the backend is called.
            if (request?.WelcomeAudioFile is not null && request.WelcomeAudioFile.Length > 0)
            {
                (welcomeAudioBytes, welcomeAudioFileName) = await Helpers.TenantCallAudioFileHelper.ReadAndValidateAsync(request.WelcomeAudioFile, cancellationToken).ConfigureAwait(false);
            }

            // Process menu audio file if present
            byte[]? menuAudioBytes = null;
            string? menuAudioFileName = null;

            // The menu file is read only after the welcome file has passed, so a bad menu file
            // discards the welcome audio that was already read.
            if (request?.MenuAudioFile is not null && request.MenuAudioFile.Length > 0)
            {
                (menuAudioBytes, menuAudioFileName) = await Helpers.TenantCallAudioFileHelper.ReadAndValidateAsync(request.MenuAudioFile, cancellationToken).ConfigureAwait(false);
            }

            // Convert API request to contract model
            UpdateAutoAttendantSettingsCommand model = new()
            {
                WelcomeAudioFile = welcomeAudioBytes,
                WelcomeAudioFileName = welcomeAudioFileName,
                MenuAudioFile = menuAudioBytes,
                MenuAudioFileName = menuAudioFileName,
                TenantCode = request?.TenantCode,
                WelcomeMessage = request?.WelcomeMessage,
                MenuMessage = request?.MenuMessage,
                RcWelcomeMessage = request?.RcWelcomeMessage
            };

            UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateAutoAttendantSettingsAsync(model, context).ConfigureAwait(false);
            return FormatDataResponse(result, nameof(UpdateAutoAttendantSettings));
        }
        catch (InvalidOperationException ex)
        {
            return FormatResponse(new UamGenericResponse<UpdateTenantResponse>(new GrpcError
            {
                Title = "FileUpload Exception",
                Details = ex.Message,
                ErrorCode = "InvalidInput"
            }), nameof(UpdateAutoAttendantSettings));
        }
        catch (Exception ex) when (ex is not RpcException)
        {
            return FormatResponse(new UamGenericResponse<UpdateTenantResponse>(new GrpcError
            {
                Title = "FileUpload Exception",
                Details = ex.Message,
                ErrorCode = "InvalidInput"
            }), nameof(UpdateAutoAttendantSettings));
        }
    }

    /// <summary>
    /// Update out of hours settings for a tenant.
    /// </summary>
    /// <param name="tenant_code">The tenant code.</param>
    /// <param name="request">The out of hours settings to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <returns>An IActionResult containing the update result.</returns>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    [HttpPatch("{tenant_code}/out-of-hours")]
    [Consumes("multipart/form-data")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateOutOfHoursSettings(
        string tenant_code,
        [FromForm] UpdateOutOfHoursSettingsRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateOutOfHoursSettings));
        }

        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        try
        {
            // Process audio file if present.
            byte[]? audioBytes = null;
            string? audioFileName = null;

            // The same optional-audio pattern applies here. The command is sent with null audio
            // when no non-empty file is uploaded.
            if (request?.AudioFile is not null && request.AudioFile.Length > 0)
            {
                (audioBytes, audioFileName) = await Helpers.TenantCallAudioFileHelper.ReadAndValidateAsync(request.AudioFile, cancellationToken).ConfigureAwait(false);
            }

            // Convert API request to contract model
            UpdateOutOfHoursSettingsCommand model = new()
            {
                AudioFile = audioBytes,
                AudioFileName = audioFileName,
                Message = request.Message,
                TenantCode = request.TenantCode
            };

            UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateOutOfHoursSettingsAsync(model, context).ConfigureAwait(false);
            return FormatDataResponse(result, nameof(UpdateOutOfHoursSettings));
        }
        catch (InvalidOperationException ex)
        {
            return FormatResponse(new UamGenericResponse<UpdateTenantResponse>(new GrpcError
            {
                Title = "FileUpload Exception",
                Details = ex.Message,
                ErrorCode = "InvalidInput"
            }), nameof(UpdateOutOfHoursSettings));
        }
        catch (Exception ex) when (ex is not RpcException)
        {
            return FormatResponse(new UamGenericResponse<UpdateTenantResponse>(new GrpcError
            {
                Title = "FileUpload Exception",
                Details = ex.Message,
                ErrorCode = "InvalidInput"
            }), nameof(UpdateOutOfHoursSettings));
        }
    }

    /// <summary>
    /// Update tenant VoIP details.
    /// </summary>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="request">Details to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the updated tenant ID.
    /// </returns>
    [HttpPatch("{tenant_code}/voip-details")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateVoipDetails(
        string tenant_code,
        [FromBody] UpdateTenantVoipDetailsRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateVoipDetails));
        }

        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateTenantVoipDetailsAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(UpdateVoipDetails));
    }

    /// <summary>
    /// Update tenant licenses.
    /// </summary>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="request">Details to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the updated tenant ID.
    /// </returns>
    [HttpPatch("{tenant_code}/licenses")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateLicenses(
        string tenant_code,
        [FromBody] UpdateTenantLicensesRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateLicenses));
        }

        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateTenantLicensesAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(UpdateLicenses));
    }

    /// <summary>
    /// Get product licenses for a tenant.
    /// </summary>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully retrieved product licenses</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the product licenses data.
    /// </returns>
    [HttpGet("{tenant_code}/product-licenses")]
    [ProducesResponseType(typeof(UamGenericResponse<ProductLicenseInfoData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetProductLicenses(
        string tenant_code,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(GetProductLicenses));
        }

        // The request is built before the call context here, the reverse of other actions. There
        // is no dependency between the two steps, so the order has no effect.
        GetTenantProductLicensesRequest request = new()
        {
            TenantCode = tenant_code
        };

        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        UamGenericResponse<ProductLicenseInfoData> result = await tenantSettingsService.GetTenantProductLicensesAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(GetProductLicenses));
    }

    /// <summary>
    /// Get tenant capabilities.
    /// </summary>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully retrieved capabilities</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the capabilities data.
    /// </returns>
    [HttpGet("{tenant_code}/capabilities")]
    [ProducesResponseType(typeof(UamGenericResponse<TenantCapabilitiesData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetCapabilities(
        string tenant_code,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(GetCapabilities));
        }

        GetTenantCapabilitiesRequest request = new()
        {
            TenantCode = tenant_code
        };

        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        UamGenericResponse<TenantCapabilitiesData> result = await tenantSettingsService.GetTenantCapabilitiesAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(GetCapabilities));
    }

    /// <summary>
    /// Update product licenses for a tenant.
    /// </summary>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="request">Details to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully updated product licenses</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the updated product licenses data.
    /// </returns>
    [HttpPatch("{tenant_code}/product-licenses")]
    [ProducesResponseType(typeof(UamGenericResponse<ProductLicenseInfoData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateProductLicenses(
        string tenant_code,
        [FromBody] UpdateTenantProductLicensesRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateProductLicenses));
        }

        // This update returns the product licence data instead of an UpdateTenantResponse,
        // matching the type declared for its 200 response.
        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        UamGenericResponse<ProductLicenseInfoData> result = await tenantSettingsService.UpdateTenantProductLicensesAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(UpdateProductLicenses));
    }

    /// <summary>
    /// Get the feature catalog (all known product codes with human-readable display names).
    /// </summary>
    /// <remarks>
    /// Use this endpoint to discover valid product codes and their display names before
    /// calling PATCH product-licenses or AI settings endpoints. No tenant context is required.
    /// </remarks>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully retrieved feature catalog</response>
    /// <response code="503">Service unavailable</response>
    [HttpGet("catalog/features")]
    [ProducesResponseType(typeof(UamGenericResponse<FeatureCatalogData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetFeatureCatalog(CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(GetFeatureCatalog));
        }

        CallContext context = ConfigureCallContext(_requestData, cancellationToken);
        // The catalog request carries no tenant code. The call context is still built so that
        // caller details and cancellation reach the backend.
        UamGenericResponse<FeatureCatalogData> result = await tenantSettingsService.GetFeatureCatalogAsync(new GetFeatureCatalogRequest(), context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(GetFeatureCatalog));
    }

    /// <summary>
    /// Update tenant AI settings.
    /// </summary>
    /// <param name="tenant_code">Tenant Code.</param>
    /// <param name="request">Details to update.</param>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken" /> that can be used to cancel
    /// the request.
    /// </param>
    /// <response code="200">Successfully updated</response>
    /// <response code="503">Service unavailable</response>
    /// <returns>
    /// An <see cref="IActionResult" /> containing the updated tenant ID.
    /// </returns>
    [HttpPatch("{tenant_code}/ai-settings")]
    [ProducesResponseType(typeof(UamGenericResponse<UpdateTenantResponse>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateAiSettings(
        string tenant_code,
        [FromBody] UpdateTenantAiSettingsRequest request,
        CancellationToken cancellationToken = default)
    {
        ITenantSettingsService? tenantSettingsService = await _tenantSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (tenantSettingsService is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateAiSettings));
        }

        // AI settings take their tenant from the route. The catalog endpoint lists the valid
        // product codes that clients use with this call.
        request.TenantCode = tenant_code;
        CallContext context = ConfigureCallContext(_requestData, cancellationToken);

        UamGenericResponse<UpdateTenantResponse> result = await tenantSettingsService.UpdateTenantAiSettingsAsync(request, context).ConfigureAwait(false);
        return FormatDataResponse(result, nameof(UpdateAiSettings));
    }

    /// <summary>
    /// Reads an uploaded voicemail file fully into memory after checking it against the voicemail
    /// media constraints in update mode. A constraint failure is thrown as
    /// InvalidOperationException so that UpdateVoicemailSettings can report the constraint's own
    /// message instead of its generic upload error.
    /// </summary>
    private static async Task<byte[]> ProcessAudioFileAsync(IFormFile audioFile, CancellationToken cancellationToken)
    {
        // A non-null message means the file breaks a constraint. The call passes isRequired: false,
        // as an update may leave the audio out.
        string? errorMessage = Validation.VoicemailMediaConstraints.GetFilePartErrorMessage(audioFile, isRequired: false);
        if (errorMessage is not null)
        {
            throw new InvalidOperationException(errorMessage);
        }

        using Stream stream = audioFile.OpenReadStream();
        using MemoryStream memoryStream = new();
        // The copy honours the request's cancellation token, so an aborted upload stops buffering.
        // A cancellation then surfaces in the caller's general catch.
        await stream.CopyToAsync(memoryStream, cancellationToken).ConfigureAwait(false);
        // ToArray returns a copy sized to the bytes written, so the array length equals the
        // uploaded length. For example, a 48,000 byte file yields a 48,000 byte array.
        return memoryStream.ToArray();
    }
}
