/*
 * Declares the license operations as a code-first gRPC service contract through protobuf-net.Grpc:
 * each method marked as an operation is exposed remotely, and the optional CallContext lets
 * callers leave out per-call options. Reads return license data or tenant license details, while
 * feature enabling, creation and updates each return the resulting license.
 */
using ProtoBuf.Grpc;
using System.ServiceModel;
using System.Threading.Tasks;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Data;

namespace CYVITIX.Uam.Contract.Services;

[ServiceContract]
public interface ILicenseService
{
    [OperationContract]
    Task<UamGenericResponse<LicenseData>> EnableLicenseFeature(EnableLicenceFeatureRequest request, CallContext context = default);

    [OperationContract]
    Task<UamGenericListResponse<LicenseData>> GetLicenseDetails(GetLicenseRequest request, CallContext context = default);

    [OperationContract]
    Task<UamGenericResponse<TenantLicenseDetailsData>> GetTenantLicenseInfo(GetTenantLicenseInfoRequest request, CallContext context = default);

    /// <summary>
    /// Creation and update take the same LicenseRequest type.
    /// </summary>
    [OperationContract]
    Task<UamGenericResponse<LicenseData>> CreateLicense(LicenseRequest request, CallContext context = default);

    [OperationContract]
    Task<UamGenericResponse<LicenseData>> UpdateLicense(LicenseRequest request, CallContext context = default);
}
