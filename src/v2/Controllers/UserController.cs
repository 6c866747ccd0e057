using Asp.Versioning;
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
using Models = CYVITIX.Uam.Contract.Models;

namespace cyvitix.uam.contract.v2.Controllers;

/// <summary>
/// Provides API endpoints for managing users, including retrieval, creation, updating, deletion,
/// caller ID preferences, and wrap-up status queries.
/// </summary>
/// <remarks>
/// Version 2.0 of the UserController uses V2-specific data structures and routes requests
/// through the UAM gRPC service via dependency injection.
/// </remarks>
[ApiVersion("2.0")]
[Route("api/v2/user")]
[Authorize]
public class UserController : ApiController
{
    private readonly IDiscoverableService<IUamService> _uamServiceDiscovery;
    private readonly IRequestData _requestData;

    /// <summary>
    /// Initializes a new instance of the <see cref="UserController"/> class.
    /// </summary>
    /// <param name="uamServiceDiscovery">The discoverable UAM service used to resolve the gRPC client.</param>
    /// <param name="logger">The logger instance.</param>
    /// <param name="requestData">The request data with forwarded headers and request ID.</param>
    public UserController(
        IDiscoverableService<IUamService> uamServiceDiscovery,
        ILogger<UserController> logger,
        IRequestData requestData) : base(logger)
    {
        _uamServiceDiscovery = uamServiceDiscovery;
        _requestData = requestData;
    }

    /// <summary>
    /// Retrieves a user by its identifier using V2 data structures.
    /// </summary>
    /// <param name="userId">The unique identifier of the user.</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpGet]
    [ProducesResponseType(typeof(UamGenericResponse<Models.Data.V2UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetUserById([FromQuery] string userId,
        CancellationToken cancellationToken = default)
    {
        // Every endpoint resolves the backend client per request; a null result means no instance
        // was found and the request ends with the not-available response instead of a backend
        // call.
        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(GetUserById));
        }

        // Built after the null check so forwarded headers and the request ID go only on calls that
        // actually reach the backend, together with the request's cancellation token.
        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var baseResponse = await serviceClient.GetUserV2Async(
            new GetUserRequest { UserId = userId },
            callContext).ConfigureAwait(false);

        return FormatDataResponse(baseResponse, nameof(GetUserById));
    }

    /// <summary>
    /// Retrieves a paginated list of users using V2 data structures.
    /// </summary>
    /// <param name="offset">The pagination offset (default: 0).</param>
    /// <param name="limit">The pagination limit / page size (default: 100).</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpGet("list")]
    [ProducesResponseType(typeof(UamGenericListResponse<Models.Data.V2UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetUsers([FromQuery] int offset = 0, [FromQuery] int limit = 100,
        CancellationToken cancellationToken = default)
    {
        // The query-string limit and offset are passed through unchecked; negative or zero values
        // reach the backend as they are.
        var getUsersRequestV2 = new GetUsersRequest
        {
            PageSize = limit,
            PageOffset = offset
        };

        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(GetUsers));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var baseResponse = await serviceClient.GetUsersV2Async(getUsersRequestV2, callContext).ConfigureAwait(false);

        return FormatListResponse(baseResponse, nameof(GetUsers));
    }

    /// <summary>
    /// Searches for users using a free-text query and V2 data structures.
    /// </summary>
    /// <param name="limit">Maximum number of results to return (default: 25).</param>
    /// <param name="offset">The pagination offset (default: 0).</param>
    /// <param name="query">An optional free-text search string.</param>
    /// <param name="orderBy">The field to sort by.</param>
    /// <param name="order">"asc" or "desc" (default: "desc").</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpGet("search")]
    [ProducesResponseType(typeof(UamGenericListResponse<Models.Data.V2UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> SearchUsers(
        [FromQuery] int limit = 25,
        [FromQuery] int offset = 0,
        [FromQuery] string query = "",
        [FromQuery] string orderBy = "",
        [FromQuery] string order = "desc",
        CancellationToken cancellationToken = default)
    {
        // Empty query and orderBy strings are forwarded as they are, so the backend decides what
        // an empty search or sort field means.
        var getUsersQuery = new SearchUsersRequest
        {
            Query = query,
            OrderBy = orderBy,
            Order = order,
            PageSize = limit,
            PageOffset = offset
        };

        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(SearchUsers));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var baseResponse = await serviceClient.SearchUsersV2Async(getUsersQuery, callContext).ConfigureAwait(false);

        return FormatListResponse(baseResponse, nameof(SearchUsers));
    }

    /// <summary>
    /// Sets the caller ID preference for a user.
    /// </summary>
    /// <param name="userId">The unique identifier of the user whose caller ID preference should be updated.</param>
    /// <param name="request">Request contract containing the caller ID preference details.</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpPost("callerId")]
    [ProducesResponseType(typeof(UamGenericResponse<Models.Data.V2UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> SetCallerIdPreference([FromQuery] string userId, [FromBody] SetOutgoingCallerIdRequest request,
        CancellationToken cancellationToken = default)
    {
        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(SetCallerIdPreference));
        }

        // The user ID from the query string always overwrites any UserId sent in the body, so the
        // route value wins.
        request.UserId = userId;

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var baseResponse = await serviceClient.SetOutgoingCallerIdPreference(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(baseResponse, nameof(SetCallerIdPreference));
    }

    /// <summary>
    /// Gets the wrap-up status for the last call handled by the specified user.
    /// </summary>
    /// <param name="userId">The unique identifier of the user.</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpGet("wrapupstatus")]
    [ProducesResponseType(typeof(UamGenericResponse<Models.Data.UserCallStatusData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetUserLastCallWrapUpStatus([FromQuery] string userId, CancellationToken cancellationToken = default)
    {
        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(GetUserLastCallWrapUpStatus));
        }

        var request = new UserLastCallWrapUpStatusRequest
        {
            UserId = userId
        };

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var baseResponse = await serviceClient.GetUserLastCallWrapUpStatus(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(baseResponse, nameof(GetUserLastCallWrapUpStatus));
    }

    /// <summary>
    /// Creates a new user using V2 data structures.
    /// </summary>
    /// <param name="request">The V2 create user request.</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpPost]
    [ProducesResponseType(typeof(UamGenericResponse<Models.Data.V2UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> CreateUser([FromBody] CreateUserV2Request request, CancellationToken cancellationToken = default)
    {
        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(CreateUser));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var baseResponse = await serviceClient.CreateUserV2Async(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(baseResponse, nameof(CreateUser));
    }

    /// <summary>
    /// Processes a batch of user creations from a CSV file using V2 creation APIs.
    /// </summary>
    /// <param name="request">The form request containing the CSV file of users to process.</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpPost("batchprocess")]
    [ProducesResponseType(typeof(UamGenericResponse<CreateUserV2BatchResult>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> CreateUsersBatch([FromForm] CreateUserV2BatchFormRequest request, CancellationToken cancellationToken = default)
    {
        // A missing form, a missing file and a zero-length file all end in the same 400 response
        // before the backend is looked up.
        var users = request?.Users;

        if (users == null || users.Length == 0)
        {
            return BadRequest("CSV file was not provided or is empty.");
        }

        // Resolved only after the file check so an empty upload never waits on discovery.
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(CreateUsersBatch));
        }

        // The whole file is buffered in memory because the backend request carries the CSV as a
        // single byte array; file size therefore bounds memory use per request.
        byte[] csvData;

        await using (var stream = users.OpenReadStream())
        using (var memory = new MemoryStream())
        {
            // Honours cancellation while copying, so an aborted upload stops before any backend
            // call is made.
            await stream.CopyToAsync(memory, cancellationToken).ConfigureAwait(false);
            // Taken after the copy completes and before the streams are disposed at the end of the
            // block.
            csvData = memory.ToArray();
        }

        // The raw bytes are sent without parsing here; row mapping and validation happen in the
        // backend.
        var serviceRequest = new CreateUserV2BatchRequest
        {
            CsvData = csvData
        };

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var batchResponse = await uamService.CreateUserV2BatchAsync(serviceRequest, callContext).ConfigureAwait(false);

        return FormatDataResponse(batchResponse, nameof(CreateUsersBatch));
    }

    /// <summary>
    /// Updates an existing user's profile using V2 data structures.
    /// </summary>
    /// <param name="request">The update user request.</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpPut]
    [ProducesResponseType(typeof(UamGenericResponse<Models.Data.V2UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateUser([FromBody] UpdateUserV2Request request, CancellationToken cancellationToken = default)
    {
        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(UpdateUser));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var baseResponse = await serviceClient.UpdateUserV2Async(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(baseResponse, nameof(UpdateUser));
    }

    /// <summary>
    /// Deletes users by their identifiers.
    /// </summary>
    /// <param name="userIds">The list of user identifiers to delete.</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpDelete]
    [ProducesResponseType(typeof(UamGenericResponse<bool>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> DeleteUser([FromQuery] List<string> userIds, CancellationToken cancellationToken = default)
    {
        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(DeleteUser));
        }

        // Duplicates and an empty list are forwarded unchanged; with no userIds in the query the
        // list binds as empty.
        var request = new DeleteUserRequest
        {
            UserIds = userIds
        };

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var baseResponse = await serviceClient.DeleteUserAsync(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(baseResponse, nameof(DeleteUser));
    }

    /// <summary>
    /// Registers a user's push notification token.
    /// </summary>
    /// <param name="request">Request contract containing the push notification token details.</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpPost("device/register-push-token")]
    [ProducesResponseType(typeof(UamGenericResponse<bool>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> RegisterPushToken([FromBody] RegisterPushTokenRequest request, CancellationToken cancellationToken = default)
    {
        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(RegisterPushToken));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var baseResponse = await serviceClient.RegisterPushTokenAsync(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(baseResponse, nameof(RegisterPushToken));
    }

    /// <summary>
    /// Gets the list of permissions for the current user.
    /// </summary>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpGet("permissions")]
    [ProducesResponseType(typeof(UamGenericListResponse<Models.Data.UserPermissionData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> Permissions(CancellationToken cancellationToken = default)
    {
        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(Permissions));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        // The request carries no user ID; the user is identified only through the forwarded call
        // context.
        var baseResponse = await serviceClient.GetUserPermissionsAsync(new GetUserPermissionsRequest(), callContext).ConfigureAwait(false);

        // List results go through FormatListResponse and single items through FormatDataResponse,
        // matching the declared 200 response type of each endpoint.
        return FormatListResponse(baseResponse, nameof(Permissions));
    }

    /// <summary>
    /// Updates user profile settings.
    /// Returns the updated V2 user data.
    /// </summary>
    /// <param name="request">The update user profile settings request.</param>
    /// <param name="cancellationToken">Propagates notification that operations should be cancelled.</param>
    [HttpPut("profile/settings")]
    [ProducesResponseType(typeof(UamGenericResponse<Models.Data.V2UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateUserProfileSettings([FromBody] UpdateUserProfileSettingsRequest request, CancellationToken cancellationToken = default)
    {
        var serviceClient = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

        if (serviceClient == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(UpdateUserProfileSettings));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);

        var baseResponse = await serviceClient.UpdateUserProfileSettingsAsync(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(baseResponse, nameof(UpdateUserProfileSettings));
    }
}
