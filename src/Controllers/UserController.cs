/*
 * Exposes user management over HTTP under api/v1/user by forwarding each authenticated request to
 * an IUamService instance obtained through service discovery. Every action follows the same order:
 * resolve the service, return a not-available response if none is found, build a call context from
 * the per-request IRequestData and the cancellation token, call one service method, and shape the
 * result with the base controller's FormatResponse, FormatDataResponse or FormatListResponse
 * helpers. Where an action copies a route value such as userId or voicemailId into the service
 * request, the URL value wins over anything bound from the body or form. Only the voicemail upload
 * does work of its own, checking and buffering the audio file part before forwarding it.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using ProtoBuf.Grpc;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Services;
using CYVITIX.Uam.Contract.Validation;

namespace cyvitix.uam.contract.Controllers;

/// <summary>
/// Every action requires an authenticated caller and is declared to produce JSON, and all routes
/// below are relative to api/v1/user. The controller keeps no state between requests beyond its two
/// injected dependencies.
/// </summary>
[Produces("application/json")]
[Route("api/v1/user")]
[Authorize]
public class UserController : ApiController
{
    /// <summary>
    /// Asked again at the start of every action rather than cached in a field, so each request does
    /// its own lookup.
    /// </summary>
    private readonly IDiscoverableService<IUamService> _uamServiceDiscovery;
    /// <summary>
    /// Per-request data passed to ConfigureCallContext in every action, so each downstream call is
    /// built from the current HTTP request.
    /// </summary>
    private readonly IRequestData _requestData;

    /// <summary>
    /// The logger goes only to the ApiController base constructor; this class never logs through it
    /// directly.
    /// </summary>
    public UserController(
        IDiscoverableService<IUamService> uamServiceDiscovery, 
        ILogger<UserController> logger,
        IRequestData requestData) : base(logger)
    {
        _uamServiceDiscovery = uamServiceDiscovery;
        _requestData = requestData;
    }

    /// <summary>
    /// Allow or Disallow webapp server to make authorized CORS requests.
    /// </summary>
    /// <param name="request"></param>
    /// <param name="ct"></param>
    [HttpPost("allowCorsUrls")]
    [ProducesResponseType(typeof(UamGenericResponse<bool>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(typeof(ErrorResponse), 400)]
    public async Task<IActionResult> AllowCors([FromBody] AllowCorsRequest request, CancellationToken ct = default)
    {
        // A null service means discovery returned no instance. The action stops here and returns
        // the not-available response tagged with the action name, which the response attributes
        // declare as 503.
        var uamService = await _uamServiceDiscovery.GetServiceAsync(ct).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(AllowCors));
        }

        // The context is built only after the service check passes, so no context is made for a
        // request that cannot be forwarded. It is given the action's cancellation token.
        var callContext = ConfigureCallContext(_requestData, ct);
        var result = await uamService.AllowCorsUrlAsync(request, callContext).ConfigureAwait(false);
        // An error in the result is formatted on its own, without the action name. The success
        // path below is therefore only reached when Error is null.
        if (result.Error != null)
        {
            return FormatResponse(result.Error);
        }
        // On success the whole result is formatted under the action name. The declared 200 body is
        // a boolean wrapped in UamGenericResponse.
        return FormatResponse(result, nameof(AllowCors));
    }
    /// <summary>
    /// To get a User Info by a logged in User
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="cancellationToken"></param>
    [HttpGet("{userId}")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetUserById([FromRoute] string userId, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(GetUserById));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // The route value is the only input copied into the request; nothing is read from a body.
        var getUserRequest = new CYVITIX.Uam.Contract.Models.GetUserRequest{ UserId= userId};
        var result = await uamService.GetUserAsync(getUserRequest, callContext).ConfigureAwait(false);
        
        // FormatDataResponse gets the raw service result and the action name. Unlike AllowCors,
        // there is no separate Error check in this action.
        return FormatDataResponse(result, nameof(GetUserById));
    }

    /// <summary>
    /// To search Users 
    /// </summary>
    /// <param name="pageOffset"></param>
    /// <param name="cancellationToken"></param>
    [HttpGet]
    [ProducesResponseType(typeof(UamGenericListResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetUsers([FromQuery] int pageOffset = 0, CancellationToken cancellationToken = default)
    {
        // The page size is fixed at 100 and cannot be set by the caller, and pageOffset defaults
        // to 0 when the query omits it. For example, ?pageOffset=2 sends PageSize 100 and
        // PageOffset 2. The request is built before the service check, so it is simply discarded
        // when no service is found.
        var getUsersRequest = new GetUsersRequest
        {
            PageSize = 100,
            PageOffset = pageOffset
        };
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(GetUsers));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var resultList = await uamService.GetUsersAsync(getUsersRequest, callContext).ConfigureAwait(false);
       
        // FormatListResponse is the list counterpart of FormatDataResponse and is used by both
        // user listing actions.
        return FormatListResponse(resultList, nameof(GetUsers));
    }

    /// <summary>
    /// To Search Users advanced
    /// </summary>
    /// <param name="pageSize"></param>
    /// <param name="pageOffset"></param>
    /// <param name="query"></param>
    /// <param name="orderBy"></param>
    /// <param name="order">asc, desc</param>
    /// <param name="cancellationToken"></param>
    [HttpGet("search")]
    [ProducesResponseType(typeof(UamGenericListResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> SearchUsers(
        [FromQuery] int pageSize = 25, 
        [FromQuery] int pageOffset = 0, 
        [FromQuery] string query = "", 
        [FromQuery] string orderBy = "",
        [FromQuery] string order = "desc",
        CancellationToken cancellationToken = default)
    {
        // Every query value is passed through unchecked. A missing query or orderBy arrives as an
        // empty string, order defaults to "desc" and pageSize to 25. For example,
        // /search?query=ann&pageSize=10 sends Query "ann", OrderBy "", Order "desc", PageSize 10
        // and PageOffset 0. Zero or negative sizes are not rejected here.
        var getUsersQuery = new SearchUsersRequest
        {
            Query = query,
            OrderBy = orderBy,
            Order = order,
            PageSize = pageSize,
            PageOffset = pageOffset
        };
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(SearchUsers));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var resultList = await uamService.SearchUsersAsync(getUsersQuery, callContext).ConfigureAwait(false);
        return FormatListResponse(resultList, nameof(SearchUsers));
    }   

    /// <summary>
    /// To Create a User by a logged in User
    /// </summary>
    /// <param name="createUserRequest"></param>
    /// <param name="cancellationToken"></param>
    [HttpPost]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> CreateUserByUser([FromBody] CreateUserRequest createUserRequest, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(CreateUserByUser));
        }
        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // The JSON body is forwarded exactly as bound; this action adds no fields to it.
        var result = await uamService.CreateUserByUserAsync(createUserRequest, callContext).ConfigureAwait(false);
       
        return FormatDataResponse(result, nameof(CreateUserByUser));
    }
    
    /// <summary>
    /// To update a user settings. Either admin or owner caller can update.
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>    
    [HttpPut("{userId}")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateUserSettings([FromRoute] string userId, [FromForm] UpdateUserSettingsRequest request, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(UpdateUserSettings));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // The request is bound from form fields rather than a JSON body, as [FromForm] on the
        // parameter directs, and is passed to the service as bound.
        var result = await uamService.UpdateUserSettingsAsync(request, callContext).ConfigureAwait(false);
        
        return FormatDataResponse(result, nameof(UpdateUserSettings));
    }

    /// <summary>
    /// Verify the OTP for call diverting.
    /// </summary>
    [HttpPost("{userId}/diverting-otp-verify")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> CallDivertingOtpVerify([FromRoute] string userId, [FromForm] DivertingOtpVerifyRequest request, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(CallDivertingOtpVerify));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // The form-bound OTP request is forwarded unchanged, and the result goes through the same
        // data formatting as the other single-item actions.
        var result = await uamService.VerifyDivertingOtp(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(result, nameof(CallDivertingOtpVerify));
    }

    /// <summary>
    /// To delete Users given ids list and delete related data
    /// </summary>
    /// <param name="userIds"></param>    
    [HttpDelete]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> DeleteUser([FromQuery] List<string> userIds, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(DeleteUser));
        }

        // userIds binds from repeated query keys; for example, ?userIds=a&userIds=b gives a list
        // of two. The list is wrapped as is, with no check here for duplicates or emptiness.
        var request = new DeleteUserRequest { UserIds = userIds };
        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var result = await uamService.DeleteUserAsync(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(result, nameof(DeleteUser));
    }

    /// <summary>
    /// Allows a user to control wether the softphone is available for dialing & receiving calls
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    [HttpPut("{userId}/availabilityStatus")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateUserAvailabilityStatus([FromRoute] string userId, [FromBody] UpdateAvailabilityStatusRequest request, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(UpdateUserAvailabilityStatus));
        }
        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // The JSON body is forwarded unchanged to the availability call.
        var result = await uamService.UpdateUserAvailability(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(result, nameof(UpdateUserAvailabilityStatus));
    }

    /// <summary>
    /// Enables/disables the user voicemail.
    /// </summary>
    [HttpPut("{userId}/voicemail")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateVoicemailSettings([FromRoute] string userId, [FromForm] UpdateVoicemailSettingsRequest request, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(UpdateVoicemailSettings));
        }

        // Overwrites any UserId bound from the form with the route value, so the URL decides which
        // user's voicemail settings change. This happens after the service check, so the request
        // is only altered when it will actually be sent.
        request.UserId = userId;

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var result = await uamService.UpdateVoicemailSettings(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(result, nameof(UpdateVoicemailSettings));
    }

    /// <summary>
    /// Uploads a new voicemail as the user's active voicemail.
    /// </summary>
    [HttpPost("{userId}/voicemail")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UploadVoicemail([FromRoute] string userId, [FromForm] UploadUserVoicemailFormRequest form, CancellationToken cancellationToken)
    {
        // Validate the service availability
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(UploadVoicemail));
        }

        // Defensive null check... [FromForm] will bind it, but guard for safety.
        if (form == null)
        {
            // A substituted empty form leaves EnableVoicemail, SendVoicemailEmail and AudioMessage
            // at the form type's defaults, with no file part to read.
            form = new UploadUserVoicemailFormRequest();
        }

        // Build the domain request using the primitives from the form
        var request = new UploadVoicemailRequest
        {
            EnableVoicemail = form.EnableVoicemail,
            SendVoicemailEmail = form.SendVoicemailEmail,
            AudioMessage = form.AudioMessage,
            UserId = userId
        };

        // Read the uploaded file PART into bytes when present
        var audioFile = form.AudioFile;
        // A missing part and a zero-length part are treated alike. Both skip validation and
        // reading, so the request is sent with Data as the new request left it.
        if (audioFile != null && audioFile.Length > 0)
        {
            // The file is checked before any bytes are read, so a rejected part costs no copy.
            // isRequired is false; any of the allowed audio formats passes, not only WAV.
            var contentTypeError = VoicemailMediaConstraints.GetFilePartErrorMessage(audioFile, isRequired: false);
            if (contentTypeError != null)
            {
                // Returned through BadRequest rather than FormatResponse, so this 400 body is an
                // anonymous object with a single error field holding the message.
                return BadRequest(new { error = contentTypeError });
            }

            // Both streams are disposed when the enclosing block ends, and the copy observes the
            // cancellation token, so an aborted request stops the read.
            await using var readStream = audioFile.OpenReadStream();
            using var copy = new MemoryStream();
            await readStream.CopyToAsync(copy, cancellationToken).ConfigureAwait(false);
            // ToArray copies the buffer, so while the block runs the file is held twice: once in
            // the MemoryStream and once in the array kept by the request. Memory use grows with
            // the upload size.
            request.Data = copy.ToArray();
            // Keep original filename/extension
            if (string.IsNullOrEmpty(request.DataFileName) && !string.IsNullOrEmpty(audioFile.FileName))
            {
                // A part uploaded as greeting.mp3, for example, sets DataFileName to
                // "greeting.mp3", keeping the extension for the service. The name is only filled
                // when the request has none and the client sent one.
                request.DataFileName = audioFile.FileName;
            }
        }

        // The call context is created only after validation and reading succeed, so a rejected
        // file never reaches the service.
        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var result = await uamService.UploadVoicemail(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(result, nameof(UploadVoicemail));
    }

    /// <summary>
    /// Sets an existing voicemail with the inviolated flag off to be the user's active voicemail.
    /// </summary>
    [HttpPost("{userId}/voicemail/{voicemailId}/active")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> SetActiveVoicemail([FromRoute] string userId, [FromRoute] string voicemailId, CancellationToken cancellationToken)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(SetActiveVoicemail));
        }

        // Both route values make up the whole request, and no body is bound for this action.
        var request = new SetActiveVoicemailRequest { UserId = userId, VoicemailId = voicemailId };
        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var result = await uamService.SetActiveVoicemail(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(result, nameof(SetActiveVoicemail));
    }

    /// <summary>
    /// Deletes a voicemail message. Only non-active, non-inviolated voicemails can be deleted.
    /// </summary>
    [HttpDelete("{userId}/voicemail/{voicemailId}")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> DeleteVoicemail([FromRoute] string userId, [FromRoute] string voicemailId, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(DeleteVoicemail));
        }

        // The same two route values identify the voicemail. Whether it may be deleted is decided
        // by the service call, since this action does no check of its own.
        var request = new DeleteVoicemailRequest { UserId = userId, VoicemailId = voicemailId };
        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var result = await uamService.DeleteVoicemail(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(result, nameof(DeleteVoicemail));
    }


    /// <summary>
    /// Updates a user's preference for outgoing call caller-ID.
    /// </summary>
    [HttpPost("{userId}/callerId")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> SetCallerIdPreference([FromRoute] string userId, [FromBody] SetOutgoingCallerIdRequest request, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(SetCallerIdPreference));
        }

        // Replaces any UserId from the JSON body with the route value before forwarding, as the
        // voicemail settings action does.
        request.UserId = userId;

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var result = await uamService.SetOutgoingCallerIdPreference(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(result, nameof(SetCallerIdPreference));
    }

    /// <summary>
    /// Update the duration of the user’s post-call wrap window.
    /// </summary>
    [HttpPut("{userId}/wrapuptimer")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> UpdateWrapupTimer([FromRoute] string userId, [FromBody] UpdateWrapupTimerRequest request, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(UpdateWrapupTimer));
        }

        // The route userId overrides the body's UserId here too; the timer value itself is
        // forwarded unchecked.
        request.UserId = userId;

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var result = await uamService.UpdateWrapupTimer(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(result, nameof(UpdateWrapupTimer));
    }

    /// <summary>
    /// Get the wrap-up status of the last call for a specific user
    /// </summary>
    [HttpGet("{userId}/wrapupstatus")]
    [ProducesResponseType(typeof(UamGenericResponse<UserData>), 200)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), 503)]
    [ProducesResponseType(401)]
    public async Task<IActionResult> GetUserLastCallWrapUpStatus([FromRoute] string userId, CancellationToken cancellationToken = default)
    {
        var uamService = await _uamServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (uamService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IUamService)), nameof(GetUserLastCallWrapUpStatus));
        }

        // The route userId is the request's only content, and the result is shaped like the other
        // single-item responses.
        var request = new UserLastCallWrapUpStatusRequest { UserId = userId };
        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var result = await uamService.GetUserLastCallWrapUpStatus(request, callContext).ConfigureAwait(false);

        return FormatDataResponse(result, nameof(GetUserLastCallWrapUpStatus));
    }

}
