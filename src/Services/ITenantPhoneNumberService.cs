/*
 * Declares tenant phone number operations as a code-first gRPC service contract. Assign and
 * release return an update response. The Async methods add numbers in batches and get, update or
 * delete tenant numbers, using data types nested in TenantSettingsDataModel. The Twilio methods
 * compare, import, configure webhooks for and transfer numbers.
 */
using ProtoBuf.Grpc;
using System.ServiceModel;
using System.Threading.Tasks;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;
using TenantSettingsData = CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Services
{
    [ServiceContract]
    public interface ITenantPhoneNumberService
    {
        [OperationContract]
        Task<UamGenericResponse<TenantPhoneNumberUpdateResponse>> AssignPhoneNumber(AssignPhoneNumberRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantPhoneNumberUpdateResponse>> ReleasePhoneNumber(ReleasePhoneNumberRequest request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingsData.TenantPhoneNumberBatchResult>> AddTenantPhoneNumbersAsync(AddTenantPhoneNumbersRequestCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingsData.TenantPhoneNumberData>> DeleteTenantPhoneNumberByIdAsync(DeleteTenantPhoneNumberByIdRequestCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericListResponse<TenantSettingsData.TenantPhoneNumberData>> GetTenantPhoneNumbersAsync(GetTenantPhoneNumbersRequestCommand request, CallContext context = default);

        [OperationContract]
        Task<UamGenericResponse<TenantSettingsData.TenantPhoneNumberData>> UpdateTenantPhoneNumberAsync(UpdateTenantPhoneNumberRequestCommand request, CallContext context = default);

        /// <summary>
        /// Returns a TwilioNumberSyncResult built from a TwilioNumberSyncRequest.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TwilioNumberSyncResult>> GetTwilioNumberSyncAsync(TwilioNumberSyncRequest request, CallContext context = default);

        /// <summary>
        /// Import returns the same batch result type as AddTenantPhoneNumbersAsync.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TenantSettingsData.TenantPhoneNumberBatchResult>> ImportTwilioNumbersAsync(ImportTwilioNumbersRequest request, CallContext context = default);

        /// <summary>
        /// Takes a request type with a Uam suffix and returns a TwilioNumberWebhookResult.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TwilioNumberWebhookResult>> ConfigureTwilioNumberWebhookAsync(ConfigureTwilioNumberWebhookUamRequest request, CallContext context = default);

        /// <summary>
        /// Takes a request type with a Uam suffix and returns a TwilioNumberTransferResult.
        /// </summary>
        [OperationContract]
        Task<UamGenericResponse<TwilioNumberTransferResult>> TransferTwilioNumberAsync(TransferTwilioNumberUamRequest request, CallContext context = default);
    }
}
