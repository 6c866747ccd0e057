// Part of the stand-in for the UAM gRPC server (see Program.cs): what every service shares: the state, the caller and the error responses.
using CYVITIX.Service.Base.Constants;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;
using ProtoBuf.Grpc;

namespace UamServer;

/// <summary>What every service of the server shares: the state, the caller and the response shapes.</summary>
public abstract class ServiceBase(UamState state, ILogger logger)
{
    protected UamState State { get; } = state;
    protected ILogger Logger { get; } = logger;

    /// <summary>The value of a call metadata entry.</summary>
    protected static string Header(CallContext context, string name) =>
        context.RequestHeaders?.FirstOrDefault(e => string.Equals(e.Key, name, StringComparison.OrdinalIgnoreCase))?.Value;

    protected static string CallerId(CallContext context) => Header(context, CallMetadata.UserId);

    protected static string CallerTenant(CallContext context) => Header(context, CallMetadata.TenantCode);

    protected static GrpcError Error(ErrorCodes code, string title, string details = null) =>
        new() { ErrorCode = code.ToString(), Title = title, Details = details ?? title };

    protected static GrpcError NotFound(string what, string id) => Error(ErrorCodes.NotFound, $"{what} not found", $"No {what.ToLowerInvariant()} '{id}'.");

    protected static GrpcError Invalid(string details) => Error(ErrorCodes.InvalidInput, "Invalid input", details);

    /// <summary>Runs a read or change of the state under the lock, turning a thrown <see cref="FaultException"/> into an error response.</summary>
    protected Task<UamGenericResponse<T>> Run<T>(Func<T> work)
    {
        lock (State.Gate)
        {
            try
            {
                return Task.FromResult(new UamGenericResponse<T>(work()));
            }
            catch (FaultException fault)
            {
                return Task.FromResult(new UamGenericResponse<T>(fault.Error));
            }
        }
    }

    protected Task<UamGenericListResponse<T>> RunList<T>(Func<IEnumerable<T>> work, int? offset = null, int? limit = null)
    {
        lock (State.Gate)
        {
            try
            {
                var all = work().ToList();
                var page = all.Skip(offset ?? 0).Take(limit ?? int.MaxValue).ToArray();
                return Task.FromResult(new UamGenericListResponse<T>(page)
                {
                    TotalItems = all.Count,
                    Pagination = new Pagination { Count = page.Length, Offset = offset ?? 0, Limit = limit ?? all.Count },
                });
            }
            catch (FaultException fault)
            {
                return Task.FromResult(new UamGenericListResponse<T>(fault.Error));
            }
        }
    }

    /// <summary>A user by id, within the given tenant.</summary>
    protected UserData FindUser(string userId, string tenantCode) =>
        userId != null && State.Users.TryGetValue(userId, out var user) && user.TenantCode == tenantCode ? user : throw new FaultException(NotFound("User", userId));

    protected UserData Caller(CallContext context) => FindUser(CallerId(context), CallerTenant(context));

    protected TenantState FindTenant(string code) =>
        code != null && State.Tenants.TryGetValue(code, out var tenant) && tenant.Settings.IsDeleted != true
            ? tenant
            : throw new FaultException(NotFound("Tenant", code));

    /// <summary>A tenant by its code or by its id, as the v1 routes name it either way.</summary>
    protected TenantState FindTenantByIdOrCode(string idOrCode) =>
        State.Tenants.Values.FirstOrDefault(t => t.Settings.Id == idOrCode && t.Settings.IsDeleted != true) ?? FindTenant(idOrCode);

    /// <summary>Keeps what would go to a third party and writes it to the log.</summary>
    protected void Send(string message)
    {
        State.Outbox.Add(message);
        Logger.LogInformation("Outbox: {Message}", message);
    }

    /// <summary>Stores uploaded media and answers its location.</summary>
    protected string StoreMedia(string owner, string fileName, byte[] data)
    {
        string location = $"media/{owner}/{Guid.NewGuid():N}/{fileName}";
        State.Media[location] = data;
        return location;
    }

    /// <summary>Stores an audio file when one came, answering its location and name.</summary>
    protected (string Location, string FileName)? StoreAudio(string owner, byte[] data, string fileName) =>
        data?.Length > 0 ? (StoreMedia(owner, fileName ?? "audio", data), fileName ?? "audio") : null;

    protected static T ParseEnum<T>(string value, string field) where T : struct, Enum =>
        Enum.TryParse(value, true, out T parsed) && Enum.IsDefined(parsed) ? parsed : throw new FaultException(Invalid($"{field} '{value}' is not one of {string.Join(", ", Enum.GetNames<T>())}."));

    protected static void Require(bool condition, string details)
    {
        if (!condition)
        {
            throw new FaultException(Invalid(details));
        }
    }
}

/// <summary>Ends an operation with an error response.</summary>
public class FaultException(GrpcError error) : Exception(error.Details)
{
    public GrpcError Error { get; } = error;
}
