/*
 * Declares the gRPC operations for a tenant's call settings: reading them, deleting an audio file,
 * updating call waiting, call holding, out-of-hours, the auto attendant menu and welcome, and call
 * routing, and uploading local numbers. Four of the updates take IAsyncEnumerable and so are
 * client streams; UpdateCallWaitingDetailsAsync sends its command as a single message.
 * protobuf-net.Grpc maps each method to a gRPC method by its name, so a rename must be made on
 * client and server together.
 */
namespace CYVITIX.Uam.Contract.Services
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using ProtoBuf.Grpc;
    using CYVITIX.Uam.Contract.Models;
    using CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;
    using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;
    using CYVITIX.Uam.Contract.Models.TenantSettingsRequests;
    using System.Threading.Tasks;

    /// <summary>
    /// Code-first gRPC contract of a tenant's call settings. The audio uploads are client streams of
    /// chunks; their file name and message travel in the call's request headers.
    /// </summary>
    [ServiceContract]
    public interface ITenantCallSettingsService
    {
        /// <summary>
        /// With the default CallContext no metadata is sent. The caller's user id and tenant code
        /// travel only when a context such as the one ApiController.ConfigureCallContext builds is
        /// passed in.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TenantCallSettingsData>> GetTenantCallSettingsAsync(GetTenantCallSettingsRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> DeleteTenantCallSettingsAudioAsync(DeleteCallSettingsAudioRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateCallWaitingDetailsAsync(UpdateCallWaitingMessageAndAudioRequestCommand request, CallContext context = default);

        /// <summary>
        /// The task completes with the server's single reply, which for a client stream comes after
        /// the client ends the stream. ApiController's FileUploadChunkSize is 64 × 1024 = 65,536
        /// bytes per streamed message.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateCallHoldingDetailsAsync(IAsyncEnumerable<UpdateCallHoldingMessageAndAudioRequestCommand> request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateOutOfHoursDetailsAsync(IAsyncEnumerable<UpdateOutOfHoursMessageAndAudioRequestCommand> request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateAutoAttendantMenuDetailsAsync(IAsyncEnumerable<UpdateAutoAttendantMenuMessageAndAudioCommandRequest> request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateAutoAttendantWelcomeDetailsAsync(IAsyncEnumerable<UpdateAutoAttendantWelcomeMessageAndAudioCommandRequest> request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateCallRoutingDetailsAsync(UpdateCallRoutingSettingsRequestCommand request, CallContext context = default);

        /// <summary>
        /// Replies with a list of FailedLocalNumberData, each naming a number, its short code and
        /// why it failed.
        /// </summary>
        [OperationContract]
        Task<UamGenericListResponse<FailedLocalNumberData>> UploadLocalNumbersAsync(UploadLocalNumbersCommandRequest request, CallContext context = default);
    }
}
