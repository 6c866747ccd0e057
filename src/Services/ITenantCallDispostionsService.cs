/*
 * Declares the tenant call disposition operations as a code-first gRPC service contract. Every
 * operation returns a list response of dispositions, so reads and changes (add, update, reorder,
 * delete) all give the caller a disposition list rather than one item. Each method takes its own
 * request type, except the read, which takes AddCallDispositionRequest.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using ProtoBuf.Grpc;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Models.CallDisposition;


namespace CYVITIX.Uam.Contract.Services;

[ServiceContract]
public interface ITenantCallDispostionsService
{
    [OperationContract]
    Task<UamGenericListResponse<CallDispositionData>> GetTenantCallDispositions(AddCallDispositionRequest request, CallContext context = default);

    [OperationContract]
    Task<UamGenericListResponse<CallDispositionData>> AddCallDisposition(AddCallDispositionRequest request, CallContext context = default);

    [OperationContract]
    Task<UamGenericListResponse<CallDispositionData>> UpdateCallDisposition(UpdateCallDispositionRequest request, CallContext context = default);

    /// <summary>
    /// Reorders dispositions using ChangeCallDispositionOrderRequest.
    /// </summary>
    [OperationContract]
    Task<UamGenericListResponse<CallDispositionData>> ChangePosition(ChangeCallDispositionOrderRequest request, CallContext context = default);

    [OperationContract]
    Task<UamGenericListResponse<CallDispositionData>> DeleteCallDisposition(DeleteCallDispositionRequest request, CallContext context = default);
}
