using System.ServiceModel;
using ProtoBuf.Grpc;
using CYVITIX.Uam.Contract.Models;

namespace CYVITIX.Uam.Contract.Services;

/// <summary>
/// protobuf-net.Grpc builds the gRPC service from this contract, so renaming the interface or
/// operation changes the remote call path.
/// </summary>
[ServiceContract]
public interface IEmailService
{
    /// <summary>
    /// Sends a voicemail notification email for the given call record.
    /// </summary>
    [OperationContract]
    Task<UamGenericResponse<bool>> SendVoiceMailEmail(
        SendVoicemailEmailRequest request,
        CallContext context = default
    );
}
