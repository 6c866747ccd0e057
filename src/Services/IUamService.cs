/*
 * Declares the remote contract of a user-account service, exposed over gRPC in code-first style:
 * System.ServiceModel attributes mark the service and its calls, and protobuf-net.Grpc supplies
 * the CallContext. Each operation takes one request message and an optional call context. Each
 * returns a task of either a single-item or a list response wrapper, typed by its payload. The
 * calls cover user reads and searches, creation and deletion, and per-user settings such as
 * voicemail, active phone number, caller ID, wrap-up timer and availability. A parallel V2 set
 * returns V2UserData.
 */
namespace CYVITIX.Uam.Contract.Services
{
    using System.ServiceModel;
    using ProtoBuf.Grpc;
    using CYVITIX.Uam.Contract.Models;
    using CYVITIX.Uam.Contract.Models.Data;
    using System.Threading.Tasks;

    /// <summary>
    /// No attribute here sets an explicit operation name, so the names clients call follow the
    /// method names, and renaming a method changes the contract that existing clients depend on.
    /// </summary>
    [ServiceContract]
    public interface IUamService
    {
        /// <summary>
        /// The context parameter has a default, so callers may omit it, and the user comes back
        /// wrapped in UamGenericResponse rather than as a bare UserData.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<UserData>> GetUserAsync(GetUserRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<bool>> AllowCorsUrlAsync(AllowCorsRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserData>> GetUserByRemoteIdAsync(GetUserByRemoteIdRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericListResponse<UserData>> GetUsersAsync(GetUsersRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericListResponse<UserData>> SearchUsersAsync(SearchUsersRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserData>> CreateUserByUserAsync(CreateUserRequest request, CallContext context = default);

        /// <summary>
        /// This is the second creation path: unlike CreateUserByUserAsync, which yields UserData,
        /// it takes a command and yields a CreateUserResult.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<CreateUserResult>> CreateUserByAdminAsync(CreateUserByAdminCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<bool>> DeleteUserAsync(DeleteUserRequest request, CallContext context = default);

        /// <summary>
        /// This update returns a list response of UserData rather than a single record, and
        /// UpdateUserLicenseType does the same.
        /// </summary>
        [OperationContract]
        Task<UamGenericListResponse<UserData>> UpdateUserInfoAsync(UpdateUserRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserData>> UpdateUserSettingsAsync(UpdateUserSettingsRequest request, CallContext context = default);

        /// <summary>
        /// This and the following calls lack the Async suffix but still return tasks and are
        /// awaited like the rest.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<UserData>> UpdateUserAvailability(UpdateAvailabilityStatusRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<bool>> VerifyDivertingOtp(DivertingOtpVerifyRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericListResponse<UserData>> UpdateUserLicenseType(SetUserLicenseTypeRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserData>> UpdateVoicemailSettings(UpdateVoicemailSettingsRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserData>> DeleteVoicemail(DeleteVoicemailRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserData>> SetActivePhoneNumber(SetActivePhoneNumberRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserData>> SetActiveVoicemail(SetActiveVoicemailRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserData>> SetOutgoingCallerIdPreference(SetOutgoingCallerIdRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserData>> UpdateWrapupTimer(UpdateWrapupTimerRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserData>> UploadVoicemail(UploadVoicemailRequest request, CallContext context = default);

        /// <summary>
        /// This is the only operation whose payload is LicenseData rather than user data.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<LicenseData>> UpdateRolePrmission(UpdateRolePermissionRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UserCallStatusData>> GetUserLastCallWrapUpStatus(UserLastCallWrapUpStatusRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericListResponse<TimezoneData>> GetAvailableTimezones(GetAvailableTimezoneRequest request, CallContext context = default);

        /// <summary>
        /// Both V2 creation forms return results: the single form yields one V2UserData, while the
        /// batch form yields a single CreateUserV2BatchResult for the whole request.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<V2UserData>> CreateUserV2Async(CreateUserV2Request request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<CreateUserV2BatchResult>> CreateUserV2BatchAsync(CreateUserV2BatchRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<V2UserData>> UpdateUserV2Async(UpdateUserV2Request request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<bool>> RegisterPushTokenAsync(RegisterPushTokenRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<V2UserData>> UpdateUserProfileSettingsAsync(UpdateUserProfileSettingsRequest request, CallContext context = default);

        /// <summary>
        /// The V2 reads reuse the GetUserRequest, GetUsersRequest and SearchUsersRequest messages
        /// of the first set, so changing those messages affects both sets at once.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<V2UserData>> GetUserV2Async(GetUserRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericListResponse<V2UserData>> GetUsersV2Async(GetUsersRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericListResponse<V2UserData>> SearchUsersV2Async(SearchUsersRequest request, CallContext context = default);

        /// <summary>
        /// This call takes its own request type and returns a list of UserPermissionData through
        /// the same list wrapper as the user queries.
        /// </summary>
        [OperationContract]
        Task<UamGenericListResponse<UserPermissionData>> GetUserPermissionsAsync(GetUserPermissionsRequest request, CallContext context = default);
    }
}
