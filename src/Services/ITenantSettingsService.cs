/*
 * Declares the unary gRPC operations of tenant administration: settings, phone and dial-out
 * numbers, logo, business hours, SMS header, user statuses, voicemail, action definitions, and
 * tenant records such as CRM details, country codes, VoIP details, licences, product licences,
 * capabilities, the feature catalog and AI settings. Each method takes one request message and an
 * optional CallContext and returns a task of the reply; none of them streams. Method names and the
 * DataMember numbers of their messages must stay as peers expect.
 */
namespace CYVITIX.Uam.Contract.Services
{
    using System.ServiceModel;
    using ProtoBuf.Grpc;
    using CYVITIX.Uam.Contract.Models;
    using CYVITIX.Uam.Contract.Models.Data;
    using CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;
    using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;
    using CYVITIX.Uam.Contract.Models.TenantSettingsRequests;
    using System.Threading.Tasks;

    /// <summary>
    /// Code-first gRPC contract of the tenant settings, behind the v1 and v2 tenant settings
    /// controllers.
    /// </summary>
    [ServiceContract]
    public interface ITenantSettingsService
    {
        /// <summary>
        /// Calling without a CallContext sends no metadata. The x-user-id and x-tenant-code entries
        /// that ApiController.ConfigureCallContext adds are then missing, and the server cannot
        /// read the caller from them.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> GetTenantSettingsAsync(GetTenantSettingsRequest request, CallContext context = default);

        /// <summary>
        /// This method and GetDialOutNumbersAsync share both request and reply types, so the
        /// operation called, not the message, decides which numbers come back.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<GetTenantPhoneNumbersData>> GetTenantPhoneNumbersAsync(GetTenantPhoneNumbersRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<GetTenantPhoneNumbersData>> GetDialOutNumbersAsync(GetTenantPhoneNumbersRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> DeleteCompanyLogoAsync(DeleteCompanyLogoRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> CreateTenantSettingsAsync(CreateTenantSettingsRequest request, CallContext context = default);

        /// <summary>
        /// This name has no Async suffix, but the method still returns a task like the others.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateTenantSettings(UpdateTenantSettingsRequestCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> SetActiveVoicemailAsync(SetActiveVoicemailTenantRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateBusinessHoursAsync(UpdateBusinessHoursRequestCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateSmsHeaderAsync(UpdateSmsHeaderRequestCommand request, CallContext context = default);

        /// <summary>
        /// Takes the command form, which adds TenantCode to the Id and statuses of the web request.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateUserStatusesAsync(UpdateUserStatusesRequestCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UpdateCompanyLogoAsync(UpdateCompanyLogoRequestCommand request, CallContext context = default);

        /// <summary>
        /// All three action definition methods reply with a list. The update takes a bulk request,
        /// so several definitions can change in one call.
        /// </summary>
        [OperationContract]
        Task<UamGenericListResponse<ActionDefinitionData>> GetActionDefinitionsAsync(GetActionDefinitionRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericListResponse<ActionDefinitionData>> CreateActionDefinitionsAsync(CreateActionDefinitionRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericListResponse<ActionDefinitionData>> UpdateActionDefinitionsAsync(UpdateBulkActionDefinitionsRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> DeleteVoicemailAsync(DeleteTenantVoicemailRequest request, CallContext context = default);

        /// <summary>
        /// Unary: the whole file sits in the command's byte array. Its size is therefore bounded by
        /// the largest gRPC message the server accepts.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TenantSettingData>> UploadVoicemailAsync(UploadTenantVoicemailRequestCommand request, CallContext context = default);

        /// <summary>
        /// These two methods reply with their own response types rather than a UamGenericResponse
        /// wrapper.
        /// </summary>
        [OperationContract]
        Task<TenantListResponse> GetAvailableTenantsAsync(TenantListRequest request, CallContext context = default);

        [OperationContract]
        Task<GetClientsResponse> GetClientsAsync(GetClientsRequest request, CallContext context = default);

        /// <summary>
        /// Takes the same GetTenantSettingsRequest as GetTenantSettingsAsync but replies with
        /// TenantDetailsData instead of TenantSettingData.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TenantDetailsData>> GetTenantDetailsAsync(GetTenantSettingsRequest request, CallContext context = default);

        /// <summary>
        /// From here down, every method replies with UamGenericResponse of UpdateTenantResponse,
        /// except those for product licences, capabilities and the feature catalog.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> CreateTenantAsync(CreateTenantRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> DeleteTenantAsync(DeleteTenantRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantCrmDetailsAsync(UpdateTenantCrmDetailsRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantCountryCodesAsync(UpdateTenantCountryCodesRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantVoicemailAsync(UpdateTenantVoicemailCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantCallSettingsAsync(UpdateTenantCallSettingsRequest request, CallContext context = default);

        /// <summary>
        /// Call waiting, call hold, auto attendant and out-of-hours settings here take a single
        /// command each. ITenantCallSettingsService has separate operations for the same areas, and
        /// some of those are streamed.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateCallWaitingSettingsAsync(UpdateCallWaitingSettingsCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateCallHoldSettingsAsync(UpdateCallHoldSettingsCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateAutoAttendantSettingsAsync(UpdateAutoAttendantSettingsCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateOutOfHoursSettingsAsync(UpdateOutOfHoursSettingsCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantVoipDetailsAsync(UpdateTenantVoipDetailsRequest request, CallContext context = default);

        /// <summary>
        /// Licences and product licences are updated by separate operations with different replies.
        /// This one returns UpdateTenantResponse, while UpdateTenantProductLicensesAsync returns
        /// the ProductLicenseInfoData that GetTenantProductLicensesAsync also returns.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantLicensesAsync(UpdateTenantLicensesRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<ProductLicenseInfoData>> GetTenantProductLicensesAsync(GetTenantProductLicensesRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantCapabilitiesData>> GetTenantCapabilitiesAsync(GetTenantCapabilitiesRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<ProductLicenseInfoData>> UpdateTenantProductLicensesAsync(UpdateTenantProductLicensesRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<FeatureCatalogData>> GetFeatureCatalogAsync(GetFeatureCatalogRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantAiSettingsAsync(UpdateTenantAiSettingsRequest request, CallContext context = default);
    }
}
