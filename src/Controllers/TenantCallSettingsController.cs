/*
 * Exposes HTTP endpoints under a tenant's call route. They read call settings, delete call audio,
 * upload call audio and messages, and import local numbers from CSV, each by forwarding to a
 * remote call-settings service found through discovery. Every action first resolves that service
 * and returns a not-available response when discovery gives null. It then builds a call context
 * from the shared request data and passes the remote result to the base controller's formatters.
 * Uploads take one of two paths: call waiting and call routing read whole files into byte arrays
 * and send one command, while the other uploads stream chunked packets from
 * CreateStreamingRequestAsync. On the streaming path the file name and message go in request
 * headers, which must be added to the context before the remote call because the packets carry
 * only audio bytes.
 */
using Asp.Versioning;
using Grpc.Core;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using ProtoBuf.Grpc;
using System.Text;
using TinyCsvParser;
using TinyCsvParser.Models;
using CYVITIX.Service.Base.Constants;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Uam.Contract.Helpers;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Enums;
using CYVITIX.Uam.Contract.Models.TenantCallSettingsDataModel;
using CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;
using CYVITIX.Uam.Contract.Models.TenantSettingsRequests;
using CYVITIX.Uam.Contract.Services;

namespace cyvitix.uam.contract.Controllers;

/// <summary>
/// Every action requires an authorized caller and sits under the tenant route. The {id} segment
/// binds only in actions that declare an id parameter; the delete actions send it on as the tenant
/// id.
/// </summary>
[Produces("application/json")]
[Authorize]
[Route("api/v1/tenant/{id}/call")]
public class TenantCallSettingsController(
  IDiscoverableService<ITenantCallSettingsService> tenantCallSettingsServiceDiscovery,
    ILogger<TenantSettingsController> logger,
    IRequestData requestData) : ApiController(logger)
{
  /// <summary>
  /// Holds the discovery wrapper rather than a resolved service. Each action asks it for the
  /// service again, so each request handles a null result on its own.
  /// </summary>
  private readonly IDiscoverableService<ITenantCallSettingsService> _tenantCallSettingsServiceDiscovery             = tenantCallSettingsServiceDiscovery;
  /// <summary>
  /// Per-request data that every action turns into a gRPC call context. Reads, deletes and the
  /// number import use ConfigureCallContext; uploads use ConfigureFileUploadContext.
  /// </summary>
  private readonly IRequestData                                     _requestData                                   = requestData;

  /// <summary>
  ///   Get Tenant call settings
  /// </summary>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpGet]
  [ProducesResponseType(typeof(UamGenericResponse<TenantCallSettingsData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantCallSettingsData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantCallSettingsData>), 500)]
  public async Task<IActionResult> GetTenantCallSettings(CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    // A null service ends the action before any context is built or any remote call is made.
    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(GetTenantCallSettings));
    }

    // The context is built from the request data and the action's cancellation token, and is
    // passed with the request to the remote method.
    var grpcContext = ConfigureCallContext(_requestData, cancellationToken);

    // The request is sent with no fields set; this action does not read the route id.
    var request = new GetTenantCallSettingsRequest();

    var response = await serviceContract.GetTenantCallSettingsAsync(request, grpcContext).ConfigureAwait(false);

    // The remote response, whether it holds data or an error, goes to FormatDataResponse along
    // with the action name.
    return FormatDataResponse(response, nameof(GetTenantCallSettings));
  }

  /// <summary>
  /// Delete Tenant Call Holding.
  /// </summary>
  /// <param name="id"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpDelete("holding")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> DeleteCallHoldingDetails([FromRoute] string id, CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(DeleteCallHoldingDetails));
    }

    var grpcContext = ConfigureCallContext(_requestData, cancellationToken);

    // All six delete actions send this same request type to one remote method and differ only in
    // the feature value. Here the route id becomes TenantId, and CallHold is chosen for the
    // holding route.
    var request = new DeleteCallSettingsAudioRequest { TenantId = id, CallSettingAudioFeature = CallSettingAudioFeature.CallHold };

    var response = await serviceContract.DeleteTenantCallSettingsAudioAsync(request, grpcContext).ConfigureAwait(false);

    return FormatDataResponse(response, nameof(DeleteCallHoldingDetails));
  }

  /// <summary>
  /// Delete Tenant Call Waiting.
  /// </summary>
  /// <param name="id"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpDelete("waiting")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> DeleteCallWaitingDetails([FromRoute] string id, CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(DeleteCallWaitingDetails));
    }

    var grpcContext = ConfigureCallContext(_requestData, cancellationToken);

    // The waiting route sends CallWaiting. The waitingmusic route below sends CallWaitingMusic, a
    // separate feature of the same request.
    var request = new DeleteCallSettingsAudioRequest { TenantId = id, CallSettingAudioFeature = CallSettingAudioFeature.CallWaiting };

    var response = await serviceContract.DeleteTenantCallSettingsAudioAsync(request, grpcContext).ConfigureAwait(false);

    return FormatDataResponse(response, nameof(DeleteCallWaitingDetails));
  }

  /// <summary>
  /// Delete Tenant Call Waiting Music.
  /// </summary>
  /// <param name="id"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpDelete("waitingmusic")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> DeleteCallWaitingMusicDetails([FromRoute] string id, CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(DeleteCallWaitingMusicDetails));
    }

    var grpcContext = ConfigureCallContext(_requestData, cancellationToken);

    // The waitingmusic route sends CallWaitingMusic. It goes through the same remote delete method
    // as every other feature.
    var request = new DeleteCallSettingsAudioRequest { TenantId = id, CallSettingAudioFeature = CallSettingAudioFeature.CallWaitingMusic };

    var response = await serviceContract.DeleteTenantCallSettingsAudioAsync(request, grpcContext).ConfigureAwait(false);

    return FormatDataResponse(response, nameof(DeleteCallWaitingMusicDetails));
  }

  /// <summary>
  /// Delete Tenant Call Auto Attendant Welcome.
  /// </summary>
  /// <param name="id"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpDelete("autoattendant/welcome")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> DeleteAutoAttendantWelcome([FromRoute] string id, CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(DeleteAutoAttendantWelcome));
    }

    var grpcContext = ConfigureCallContext(_requestData, cancellationToken);

    // The autoattendant/welcome route sends AutoAttendantWelcome.
    var request = new DeleteCallSettingsAudioRequest { TenantId = id, CallSettingAudioFeature = CallSettingAudioFeature.AutoAttendantWelcome };

    var response = await serviceContract.DeleteTenantCallSettingsAudioAsync(request, grpcContext).ConfigureAwait(false);

    return FormatDataResponse(response, nameof(DeleteAutoAttendantWelcome));
  }

  /// <summary>
  /// Delete Tenant Call Auto Attendant Menu.
  /// </summary>
  /// <param name="id"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpDelete("autoattendant/menu")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> DeleteAutoAttendantMusic([FromRoute] string id, CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(DeleteAutoAttendantMusic));
    }

    var grpcContext = ConfigureCallContext(_requestData, cancellationToken);

    // The autoattendant/menu route sends AutoAttendantMenu.
    var request = new DeleteCallSettingsAudioRequest { TenantId = id, CallSettingAudioFeature = CallSettingAudioFeature.AutoAttendantMenu };

    var response = await serviceContract.DeleteTenantCallSettingsAudioAsync(request, grpcContext).ConfigureAwait(false);

    return FormatDataResponse(response, nameof(DeleteAutoAttendantMusic));
  }

  /// <summary>
  /// Delete Tenant Call Out Of Hours.
  /// </summary>
  /// <param name="id"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpDelete("outofhours")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> DeleteOutOfHoursAudio([FromRoute] string id, CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(DeleteOutOfHoursAudio));
    }

    var grpcContext = ConfigureCallContext(_requestData, cancellationToken);

    // The outofhours route sends OutOfHours, the last of the six delete features.
    var request = new DeleteCallSettingsAudioRequest { TenantId = id, CallSettingAudioFeature = CallSettingAudioFeature.OutOfHours };

    var response = await serviceContract.DeleteTenantCallSettingsAudioAsync(request, grpcContext).ConfigureAwait(false);

    return FormatDataResponse(response, nameof(DeleteOutOfHoursAudio));
  }

  /// <summary>
  /// Auto Attendant Menu Audio Upload
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpPut("autoattendant/menu")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> UpdateAutoAttendantMenuDetails([FromForm] UpdateAutoAttendantMenuMessageAndAudioRequest request,
                                                            CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateAutoAttendantMenuDetails));
    }

    // Uploads build their context with ConfigureFileUploadContext. The helper then adds X-FileName
    // and X-Message headers to it before the streaming call.
    var grpcContext = ConfigureFileUploadContext(_requestData, cancellationToken);

    // The helper returns the remote response as it is. It has no try block, so a remote exception
    // leaves this action uncaught.
    var response = await UpdateAutoAttendantMenu(request, serviceContract, grpcContext, cancellationToken)
                     .ConfigureAwait(false);


    return FormatDataResponse(response, nameof(UpdateAutoAttendantMenuDetails));
  }

  /// <summary>
  /// Auto Attendant Welcome Audio Upload
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpPut("autoattendant/welcome")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> UpdateAutoAttendantWelcomeDetails([FromForm] UpdateAutoAttendantWelcomeMessageAndAudioRequest request,
                                                            CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateAutoAttendantWelcomeDetails));
    }

    var grpcContext = ConfigureFileUploadContext(_requestData, cancellationToken);

    // The welcome upload goes through the same streaming path as the menu upload, with its own
    // packet type and remote method.
    var response = await UpdateAutoAttendantWelcome(request, serviceContract, grpcContext, cancellationToken)
                     .ConfigureAwait(false);


    return FormatDataResponse(response, nameof(UpdateAutoAttendantWelcomeDetails));
  }

  /// <summary>
  /// Call Waiting Audio Upload
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpPut("waiting")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> UpdateCallWaitingDetails([FromForm] UpdateCallWaitingMessageAndAudioRequest request,
                                                            CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateCallWaitingDetails));
    }

    var grpcContext = ConfigureFileUploadContext(_requestData, cancellationToken);

    // Call waiting is buffered rather than streamed. A size refusal from the remote side comes
    // back as an InvalidInput error value, not as an exception.
    var response = await UpdateCallWaitingAudio(request, serviceContract, grpcContext, cancellationToken)
                     .ConfigureAwait(false);

    return FormatDataResponse(response, nameof(UpdateCallWaitingDetails));
  }

  /// <summary>
  /// Call Holding Audio Upload
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpPut("holding")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> UpdateCallHoldingDetails([FromForm] UpdateCallHoldingMessageAndAudioRequest request,
                                                            CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateCallHoldingDetails));
    }

    var grpcContext = ConfigureFileUploadContext(_requestData, cancellationToken);

    // Holding audio is streamed. The helper creates the packet sequence, sets the headers and
    // passes both to the remote method.
    var response = await UpdateCallHoldingAudio(request, serviceContract, grpcContext, cancellationToken)
                     .ConfigureAwait(false);

    return FormatDataResponse(response, nameof(UpdateCallHoldingDetails));
  }

  /// <summary>
  /// Out Of Hours Audio Upload
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpPut("outofhours")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> UpdateOutOfHoursDetails([FromForm] UpdateOutOfHoursMessageAndAudioRequest request,
                                                           CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateOutOfHoursDetails));
    }

    var grpcContext = ConfigureFileUploadContext(_requestData, cancellationToken);

    // Out-of-hours audio is streamed exactly like the holding upload.
    var response = await UpdateCallOutOfHoursAudio(request, serviceContract, grpcContext, cancellationToken)
                     .ConfigureAwait(false);

    return FormatDataResponse(response, nameof(UpdateOutOfHoursDetails));
  }

  /// <summary>
  /// Builds one command holding both call-waiting files in full, plus the message and timeout. It
  /// is used by the waiting upload and by the phone-system audio update. Each file-name header is
  /// added only when its file is present and has a non-empty name, so a name header never appears
  /// without its file.
  /// </summary>
  private async Task<UamGenericResponse<TenantSettingData>> UpdateCallWaitingAudio(UpdateCallWaitingMessageAndAudioRequest waitingRequest, ITenantCallSettingsService tenantCallSettingsService, CallContext context,
                                                                                   CancellationToken cancellationToken)
  {
    if (waitingRequest.Audio is not null && !string.IsNullOrEmpty(waitingRequest.Audio.FileName))
    {
      // The headers are added before the try block and before any bytes are read. They are
      // therefore in place when the single unary call is made.
      context.RequestHeaders.Add("X-AudioFileName", waitingRequest.Audio.FileName);
    }

    if (waitingRequest.WaitingMusic is not null && !string.IsNullOrEmpty(waitingRequest.WaitingMusic.FileName))
    {
      context.RequestHeaders.Add("X-MusicFileName", waitingRequest.WaitingMusic.FileName);
    }

    // A remote call refused for its size becomes the InvalidInput file-upload error below. Any
    // other failure is not caught here.
    try
    {
      // These chunk-sized arrays serve only as read buffers. Each is then replaced by the full
      // file bytes, or by null when no file is given.
      var audioBytes = new byte[FileUploadChunkSize];
      var musicBytes = new byte[FileUploadChunkSize];

      if (waitingRequest.Audio is not null)
      {
        await using var stream = waitingRequest.Audio.OpenReadStream();
        await using var memoryStream = new MemoryStream();
        int bytesRead;
        // Reading repeats until ReadAsync returns 0 at end of stream. Each pass writes only
        // bytesRead bytes, so a short last read adds no stale bytes from the previous pass. For a
        // file of two and a half chunks there are two full writes and one half write.
        while ((bytesRead = await stream.ReadAsync(audioBytes, 0, audioBytes.Length).ConfigureAwait(false)) > 0)
        {
          await memoryStream.WriteAsync(audioBytes, 0, bytesRead).ConfigureAwait(false);
        }

        // ToArray gives an array sized to the whole file. An empty upload gives an empty array,
        // not null.
        audioBytes = memoryStream.ToArray();
      }
      else
      {
        // Null marks that no audio file was given, unlike the empty array that an empty file
        // produces.
        audioBytes = null;
      }

      if (waitingRequest.WaitingMusic is not null)
      {
        await using var stream = waitingRequest.WaitingMusic.OpenReadStream();
        await using var memoryStream = new MemoryStream();
        int bytesRead;
        // The music file is read the same way, reusing its own buffer for each pass.
        while ((bytesRead = await stream.ReadAsync(musicBytes, 0, musicBytes.Length).ConfigureAwait(false)) > 0)
        {
          await memoryStream.WriteAsync(musicBytes, 0, bytesRead).ConfigureAwait(false);
        }

        musicBytes = memoryStream.ToArray();
      }
      else
      {
        musicBytes = null;
      }

      // Message is passed through CleanHeader, like the header-borne messages of the streaming
      // uploads, even though here it travels in the command body. The timeout is copied unchanged.
      var command = new UpdateCallWaitingMessageAndAudioRequestCommand
      {
        Audio                     = audioBytes,
        Message                   = waitingRequest.Message?.CleanHeader(),
        CallWaitingTimeOutInSeconds = waitingRequest.CallWaitingTimeOutInSeconds,
        WaitingMusic              = musicBytes,
      };

      // Both files are fully in memory before this call. The whole command is built first and sent
      // as one unary request.
      var response = await tenantCallSettingsService.UpdateCallWaitingDetailsAsync(command, context).ConfigureAwait(false);

      return response;
    }
    catch (RpcException ex) when (ex.StatusCode == Grpc.Core.StatusCode.ResourceExhausted)
    {
      // The returned value carries only an error. UpdateCallSystemAudio checks its Error property
      // to choose this result over the later ones.
      return new UamGenericResponse<TenantSettingData>(new GrpcError
      {
        Title     = "FileUpload Exception",
        Details   = "Size limit exceeded. Give the audio file between 5 MB",
        ErrorCode = ErrorCodes.InvalidInput.ToString()
      });
    }
  }

  /// <summary>
  /// Streams the holding audio. The packet sequence is created first but not read, because an async
  /// iterator only runs as the remote call enumerates it. The headers added next therefore reach
  /// the call before any file bytes are read.
  /// </summary>
  private async Task<UamGenericResponse<TenantSettingData>> UpdateCallHoldingAudio(UpdateCallHoldingMessageAndAudioRequest holdingRequest, ITenantCallSettingsService tenantCallSettingsService, CallContext context,
                                                                                   CancellationToken cancellationToken)
  {
    var entities = CreateStreamingRequestAsync(holdingRequest, cancellationToken);

    if (holdingRequest.Audio is not null && !string.IsNullOrEmpty(holdingRequest.Audio.FileName))
    {
      context.RequestHeaders.Add("X-FileName", holdingRequest.Audio.FileName);
    }

    // X-Message is added on every call, as an empty string when the message is null. X-FileName
    // appears only with a named file.
    context.RequestHeaders.Add("X-Message", holdingRequest.Message?.CleanHeader() ?? "");

    // The service consumes the packet stream. With no audio the stream is empty, and only the
    // headers carry data.
    var response = await tenantCallSettingsService.UpdateCallHoldingDetailsAsync(entities, context).ConfigureAwait(false);

    return response;
  }

  /// <summary>
  /// Follows the same flow as the holding upload, with the out-of-hours packet type and remote
  /// method. It is also the last of the three steps in UpdateCallSystemAudio.
  /// </summary>
  private async Task<UamGenericResponse<TenantSettingData>> UpdateCallOutOfHoursAudio(UpdateOutOfHoursMessageAndAudioRequest outOfHoursRequest, ITenantCallSettingsService tenantCallSettingsService,
                                                                                      CallContext                             context,
                                                                                      CancellationToken                       cancellationToken)
  {
    var entities = CreateStreamingRequestAsync(outOfHoursRequest, cancellationToken);

    if (outOfHoursRequest.Audio is not null && !string.IsNullOrEmpty(outOfHoursRequest.Audio.FileName))
    {

      context.RequestHeaders.Add("X-FileName", outOfHoursRequest.Audio.FileName);
    }

    // Like the holding upload, the message header is sent even when empty.
    context.RequestHeaders.Add("X-Message", outOfHoursRequest.Message?.CleanHeader() ?? "");

    var response = await tenantCallSettingsService.UpdateOutOfHoursDetailsAsync(entities, context).ConfigureAwait(false);

    return response;
  }

  /// <summary>
  ///   Convert Uploaded Local Numbers
  /// </summary>
  /// <param name="request"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpPost("upload-numbers")]
  [ProducesResponseType(typeof(UamGenericListResponse<FailedLocalNumberData>), 200)]
  [ProducesResponseType(typeof(UamGenericListResponse<FailedLocalNumberData>), 400)]
  [ProducesResponseType(typeof(UamGenericListResponse<FailedLocalNumberData>), 500)]
  public async Task<IActionResult> UploadLocalNumbers([FromForm] UploadLocalNumbersRequest request, CancellationToken cancellationToken = default)
  {
    var serviceContract = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken)
                                                              .ConfigureAwait(false);

    if (serviceContract is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UploadLocalNumbers));
    }

    // The number import uses the plain call context, because the parsed numbers travel as one
    // command rather than as a file stream.
    var grpcContext = ConfigureCallContext(_requestData, cancellationToken);

    // The whole CSV is read into one string in memory before parsing. The reader is disposed when
    // the action ends, together with the stream it wraps.
    using var streamReader = new StreamReader(request.CsvFile.OpenReadStream());

    var csvString = streamReader.ReadToEnd();

    // Uses a comma and double-quote characters with UTF-8.
    var csvReaderOptions = new CsvOptions(',', '\"', '\"', Encoding.UTF8, true);

    // CsvPhoneNumberMapping maps each parsed CSV row onto a LocalNumberData.
    var parser = new CsvParser<LocalNumberData>(csvReaderOptions, new CsvPhoneNumberMapping());

    var result = parser.ReadFromString(csvString);

    // Only successful mapping results are kept; rows that fail to map are dropped and not
    // reported. For ten rows where two fail, eight numbers are sent. ToList runs the parse once.
    var final = result.ToList().Where(r => r.IsSuccess).Select(r => r.Result).ToList();

    var numbers = new UploadLocalNumbersCommandRequest
    {
      Numbers = final
    };

    // All kept numbers go to the service in one command.
    var response = await serviceContract.UploadLocalNumbersAsync(numbers, grpcContext).ConfigureAwait(false);

    // The list response is the declared FailedLocalNumberData list returned by the service.
    return FormatListResponse(response, nameof(UploadLocalNumbers));
  }

  /// <summary>
  /// Update Call System Audio Details.
  /// </summary>
  /// <param name="phoneSystemAudioRequest"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpPut("phonesystemaudio")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> UpdateCallSystemAudio([FromForm] UpdatePhoneSystemAudioRequest phoneSystemAudioRequest,
                                                         CancellationToken                        cancellationToken = default)
  {
    // Runs three uploads one after another against one resolved service: call waiting buffered,
    // then holding and out-of-hours streamed.
    var tenantCallSettingsService = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

    if (tenantCallSettingsService is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateCallSystemAudio));
    }

    // Each of the three calls below gets its own context, as each adds its own file-name and
    // X-Message headers.
    var context = ConfigureFileUploadContext(_requestData, cancellationToken);

    var waitingRequest = phoneSystemAudioRequest.CallWaitingRequest;

    // An error value from the waiting step does not stop the next steps; it is returned at the end.
    var waitingResponse = await UpdateCallWaitingAudio(waitingRequest, tenantCallSettingsService, context, cancellationToken).ConfigureAwait(false);

    var holdingRequest = phoneSystemAudioRequest.CallHoldingRequest;

    // Like the waiting result, an error value here is returned at the end. An exception ends the
    // request before out-of-hours is sent.
    var holdingResponse = await UpdateCallHoldingAudio(holdingRequest, tenantCallSettingsService, ConfigureFileUploadContext(_requestData, cancellationToken), cancellationToken).ConfigureAwait(false);

    var outOfHoursRequest = phoneSystemAudioRequest.OutOfHoursRequest;

    // The out-of-hours response reaches the client only when no earlier step returned an error.
    var response = await UpdateCallOutOfHoursAudio(outOfHoursRequest, tenantCallSettingsService, ConfigureFileUploadContext(_requestData, cancellationToken), cancellationToken)
                     .ConfigureAwait(false);

    // Results are chosen in order: the waiting error first, then the holding error, otherwise the
    // out-of-hours response, which may itself be an error. For example, if holding fails and
    // out-of-hours succeeds, the client sees the holding error, although out-of-hours was still
    // sent.
    return FormatDataResponse(waitingResponse.Error is not null ? waitingResponse : holdingResponse.Error is not null ? holdingResponse : response, nameof(UpdateCallSystemAudio));
  }

  /// <summary>
  /// Update Call Routing Settings.
  /// </summary>
  /// <param name="callRoutingSettingsRequest"></param>
  /// <param name="cancellationToken"></param>
  /// <returns></returns>
  [HttpPut("callroutingsettings")]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 200)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 400)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 404)]
  [ProducesResponseType(typeof(UamGenericResponse<TenantSettingData>), 500)]
  public async Task<IActionResult> UpdateCallRoutingSettings([FromForm] UpdateCallRoutingSettingsRequest callRoutingSettingsRequest,
                                                         CancellationToken cancellationToken = default)
  {
    var tenantCallSettingsService = await _tenantCallSettingsServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

    if (tenantCallSettingsService is null)
    {
      return FormatResponse(new ServiceNotAvaliableResponse(nameof(ITenantSettingsService)), nameof(UpdateCallRoutingSettings));
    }

    // Routing sends both auto-attendant files buffered in one command, so one upload context is
    // enough.
    var context = ConfigureFileUploadContext(_requestData, cancellationToken);

    var response = await UpdateCallRouting(callRoutingSettingsRequest, tenantCallSettingsService, context, cancellationToken)
                     .ConfigureAwait(false);

    // An error is formatted on its own here. The other uploads instead pass the whole response to
    // FormatDataResponse.
    if (response.Error is not null)
    {
      return FormatResponse(response.Error);
    }

    // A success goes to FormatResponse with the action name.
    return FormatResponse(response, nameof(UpdateCallRoutingSettings));
  }

  /// <summary>
  /// Reads both auto-attendant files fully into memory and sends them in one command, like the
  /// call-waiting upload. A remote call refused for its size is turned into the same InvalidInput error.
  /// </summary>
  private async Task<UamGenericResponse<TenantSettingData>> UpdateCallRouting(UpdateCallRoutingSettingsRequest routingRequest, ITenantCallSettingsService tenantCallSettingsService, CallContext context,
                                                CancellationToken cancellationToken)
  {
    try
    {
      // These chunk-sized arrays serve as read buffers, then hold the full file or null, as in the
      // call-waiting upload.
      var menuBytes = new byte[FileUploadChunkSize];
      var welcomeBytes = new byte[FileUploadChunkSize];

      // Null-conditional access covers a null routingRequest and a null menu sub-request. Either
      // one leaves menuBytes null instead of throwing.
      if (routingRequest?.AutoAttendantMenuRequest?.Audio is not null)
      {
        await using var stream = routingRequest?.AutoAttendantMenuRequest?.Audio.OpenReadStream();
        await using var memoryStream = new MemoryStream();
        int bytesRead;
        while ((bytesRead = await stream.ReadAsync(menuBytes, 0, menuBytes.Length).ConfigureAwait(false)) > 0)
        {
          await memoryStream.WriteAsync(menuBytes, 0, bytesRead).ConfigureAwait(false);
        }

        // An empty menu file yields an empty array, which differs from the null sent when no file
        // is given.
        menuBytes = memoryStream.ToArray();
      }
      else
      {
        menuBytes = null;
      }

      // The welcome file is read with the same loop into its own buffer, independent of the menu
      // result.
      if (routingRequest?.AutoAttendantWelcomeRequest?.Audio is not null)
      {
        await using var stream = routingRequest?.AutoAttendantWelcomeRequest?.Audio.OpenReadStream();

        await using var memoryStream = new MemoryStream();

        int bytesRead;

        while ((bytesRead = await stream.ReadAsync(welcomeBytes, 0, welcomeBytes.Length).ConfigureAwait(false)) > 0)
        {
          await memoryStream.WriteAsync(welcomeBytes, 0, bytesRead).ConfigureAwait(false);
        }

        welcomeBytes = memoryStream.ToArray();
      }
      else
      {
        welcomeBytes = null;
      }

      // File-name headers are added only after both files are read, and only for files that have a
      // non-empty name. A header never appears without its file.
      if (routingRequest?.AutoAttendantMenuRequest?.Audio is not null)
      {
        if (!string.IsNullOrEmpty(routingRequest?.AutoAttendantMenuRequest?.Audio.FileName)) 
          context.RequestHeaders.Add("X-MenuFileName", routingRequest.AutoAttendantMenuRequest.Audio.FileName);
      }

      if (routingRequest?.AutoAttendantWelcomeRequest?.Audio is not null)
      {
        if (!string.IsNullOrEmpty(routingRequest?.AutoAttendantWelcomeRequest?.Audio.FileName))
          context.RequestHeaders.Add("X-WelcomeFileName", routingRequest.AutoAttendantWelcomeRequest.Audio.FileName);
      }

      // All three messages go through CleanHeader. A null sub-request or null message leaves its
      // field null.
      var command = new UpdateCallRoutingSettingsRequestCommand
      {
        MenuAudio                       = menuBytes,
        WelcomeAudio                    = welcomeBytes,
        MenuMessage                     = routingRequest?.AutoAttendantMenuRequest?.Message?.CleanHeader(),
        WelcomeMessage                  = routingRequest?.AutoAttendantWelcomeRequest?.Message?.CleanHeader(),
        RCAutoAttendantWelcomeMessage   = routingRequest?.RCAutoAttendantWelcomeMessage?.CleanHeader(),
      };

      // One unary call carries both files. It is the only remote call in this method.
      var response = await tenantCallSettingsService.UpdateCallRoutingDetailsAsync(command, context).ConfigureAwait(false);

      return response;
    }
    catch (RpcException ex) when (ex.StatusCode == Grpc.Core.StatusCode.ResourceExhausted)
    {
      // Same fixed error as the call-waiting upload.
      return new UamGenericResponse<TenantSettingData>(new GrpcError
      {
        Title     = "FileUpload Exception",
        Details   = "Size limit exceeded. Give the audio file between 5 MB",
        ErrorCode = ErrorCodes.InvalidInput.ToString()
      });
    }
  }

  /// <summary>
  /// Streams the menu audio the same way as the holding upload. In this controller only the
  /// autoattendant/menu route calls it; call routing uses the buffered path.
  /// </summary>
  private async Task<UamGenericResponse<TenantSettingData>> UpdateAutoAttendantMenu(UpdateAutoAttendantMenuMessageAndAudioRequest request,
                                                                              ITenantCallSettingsService       tenantCallSettingsService,
                                                                              CallContext                      context,
                                                                              CancellationToken                cancellationToken)
  {
    var entities = CreateStreamingRequestAsync(request, cancellationToken);

    if (request.Audio is not null && !string.IsNullOrEmpty(request.Audio.FileName))
    {
      context.RequestHeaders.Add("X-FileName", request.Audio.FileName);
    }

    // The message header is added on every call, as an empty string when the message is null.
    context.RequestHeaders.Add("X-Message", request.Message?.CleanHeader() ?? "");

    var response = await tenantCallSettingsService.UpdateAutoAttendantMenuDetailsAsync(entities, context).ConfigureAwait(false);

    return response;
  }

  /// <summary>
  /// Same flow as the menu upload. It uses no instance state, so it is static.
  /// </summary>
  private static async Task<UamGenericResponse<TenantSettingData>> UpdateAutoAttendantWelcome(
    UpdateAutoAttendantWelcomeMessageAndAudioRequest request,
    ITenantCallSettingsService       tenantCallSettingsService,
    CallContext                      context,
    CancellationToken                cancellationToken)
  {
    // Creating the sequence reads nothing yet; reading starts when the remote call enumerates it.
    var entities = CreateStreamingRequestAsync(request, cancellationToken);

    if (request.Audio is not null && !string.IsNullOrEmpty(request.Audio.FileName))
    {
      context.RequestHeaders.Add("X-FileName", request.Audio.FileName);

    }

    context.RequestHeaders.Add("X-Message", request.Message?.CleanHeader() ?? "");

    var response = await tenantCallSettingsService.UpdateAutoAttendantWelcomeDetailsAsync(entities, context).ConfigureAwait(false);

    return response;
  }

  /// <summary>
  /// Lazily yields the uploaded holding audio as packets of at most FileUploadChunkSize bytes.
  /// Nothing is opened or read until the consumer starts enumerating. The stream is disposed when
  /// enumeration ends or the enumerator is disposed. With no audio the sequence is empty.
  /// </summary>
  internal static async IAsyncEnumerable<UpdateCallHoldingMessageAndAudioRequestCommand> CreateStreamingRequestAsync(
    UpdateCallHoldingMessageAndAudioRequest     webRequest,
    [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken)
  {
    if(webRequest.Audio is not null)
    {
      await using var stream = webRequest.Audio?.OpenReadStream();

      // One buffer is reused across all reads. Each packet gets its own copy through the range
      // slice below.
      var buffer = new byte[FileUploadChunkSize];

      int bytesRead;

      // EnumeratorCancellation lets a token given through WithCancellation reach this parameter.
      // Either token then cancels a pending read.
      while ((bytesRead = await stream.ReadAsync(buffer, cancellationToken).ConfigureAwait(false)) != 0)
      {
        // buffer[..bytesRead] creates a new array of exactly bytesRead bytes, so later reads into
        // buffer do not change packets already yielded. A file of 2.5 chunks gives packets of one
        // chunk, one chunk and half a chunk.
        var packet = new UpdateCallHoldingMessageAndAudioRequestCommand
        {
          Audio   = buffer[..bytesRead],
        };

        // Execution pauses here until the consumer asks for the next packet. The file is therefore
        // read only as fast as packets are taken.
        yield return packet;
      }
    }
  }

  /// <summary>
  /// The overload is chosen at compile time by the request type. This one serves the out-of-hours
  /// upload with its own packet type.
  /// </summary>
  internal static async IAsyncEnumerable<UpdateOutOfHoursMessageAndAudioRequestCommand> CreateStreamingRequestAsync(
    UpdateOutOfHoursMessageAndAudioRequest webRequest,
    [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken)
  {
    if(webRequest.Audio is not null)
    {
      await using var stream = webRequest.Audio?.OpenReadStream();

      var buffer = new byte[FileUploadChunkSize];

      int bytesRead;

      // Reading stops when ReadAsync returns 0, and a partial last read is sent at its real
      // length.
      while ((bytesRead = await stream.ReadAsync(buffer, cancellationToken).ConfigureAwait(false)) != 0)
      {
        // Each packet holds its own copy of the bytes read, so reusing the buffer does not change
        // packets already sent.
        var packet = new UpdateOutOfHoursMessageAndAudioRequestCommand
        {
          Audio = buffer[..bytesRead]
        };

        yield return packet;
      }
    }
  }

  /// <summary>
  /// The overload for the auto-attendant menu upload. An absent file yields no packets.
  /// </summary>
  internal static async IAsyncEnumerable<UpdateAutoAttendantMenuMessageAndAudioCommandRequest> CreateStreamingRequestAsync(
    UpdateAutoAttendantMenuMessageAndAudioRequest webRequest,
    [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken)
  {
    if(webRequest.Audio is not null)
    {
      await using var stream = webRequest.Audio?.OpenReadStream();

      var buffer = new byte[FileUploadChunkSize];

      int bytesRead;

      // The same chunked loop as the other overloads. A token cancels a pending read.
      while ((bytesRead = await stream.ReadAsync(buffer, cancellationToken).ConfigureAwait(false)) != 0)
      {
        var packet = new UpdateAutoAttendantMenuMessageAndAudioCommandRequest
        {
          Audio = buffer[..bytesRead]
        };

        yield return packet;
      }
    }
  }

  /// <summary>
  /// The overload for the auto-attendant welcome upload. Its packets carry only audio; the name and
  /// message travel in headers.
  /// </summary>
  internal static async IAsyncEnumerable<UpdateAutoAttendantWelcomeMessageAndAudioCommandRequest> CreateStreamingRequestAsync(
    UpdateAutoAttendantWelcomeMessageAndAudioRequest webRequest,
    [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken)
  {
    if(webRequest.Audio is not null)
    {
      await using var stream = webRequest.Audio?.OpenReadStream();

      var buffer = new byte[FileUploadChunkSize];

      int bytesRead;

      // Reads stop at end of stream, and each pass yields one packet of the bytes read.
      while ((bytesRead = await stream.ReadAsync(buffer, cancellationToken).ConfigureAwait(false)) != 0)
      {
        var packet = new UpdateAutoAttendantWelcomeMessageAndAudioCommandRequest
        {
          Audio = buffer[..bytesRead]
        };

        // Each yield waits for the consumer, so the stream stays open until enumeration finishes.
        yield return packet;
      }
    }
  }
}
