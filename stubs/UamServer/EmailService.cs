// Part of the stand-in for the UAM gRPC server (see Program.cs): voicemail e-mails, kept in the outbox instead of sent.
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Services;
using ProtoBuf.Grpc;

namespace UamServer;

public class EmailService(UamState state, ILogger<EmailService> logger) : ServiceBase(state, logger), IEmailService
{
    public Task<UamGenericResponse<bool>> SendVoiceMailEmail(SendVoicemailEmailRequest request, CallContext context = default) => Run(() =>
    {
        Require(!string.IsNullOrWhiteSpace(request.CallRecordId), "A call record id is required.");
        var user = Caller(context);
        Send($"E-mail to {user.Email}: you have a new voicemail (call record {request.CallRecordId}).");
        return true;
    });
}
