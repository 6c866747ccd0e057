// Stand-in for the maker's CYVITIX.Service.Base framework (not served): the response models, the
// per-request caller data, discovery of gRPC servers by service name, and the ApiController base
// that turns gRPC responses into HTTP results.
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Security.Claims;
using Grpc.Core;
using Grpc.Net.Client;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Client;
using CYVITIX.Service.Base.Constants;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;

namespace CYVITIX.Service.Base.Constants
{
    public enum ErrorCodes { InvalidInput, NotFound, AlreadyExists }
}

namespace CYVITIX.Service.Base.Attributes
{
    /// <summary>A marker on a media address, only: nothing attaches a shared access token here.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AttachSharedAccessTokenAttribute : Attribute
    {
    }
}

namespace CYVITIX.Service.Base.Models
{
    [DataContract]
    public class GrpcError
    {
        [DataMember(Order = 1)]
        public string Title { get; set; }

        [DataMember(Order = 2)]
        public string Details { get; set; }

        /// <summary>The name of an <see cref="ErrorCodes"/> member.</summary>
        [DataMember(Order = 3)]
        public string ErrorCode { get; set; }
    }

    public abstract class GrpcResponse
    {
        public virtual GrpcError Error { get; set; }
    }

    public abstract class GrpcDataResponse<T> : GrpcResponse
    {
        public virtual T Data { get; set; }
    }

    public abstract class GrpcListResponse<T> : GrpcResponse
    {
        public virtual T[] Data { get; set; }
    }
}

namespace CYVITIX.Service.Base.Models.Discovery
{
    public interface IServiceContract
    {
        string ServiceName { get; }
        string ServiceVersion { get; }
        string ServiceUrl { get; set; }
    }
}

namespace CYVITIX.Service.Base.Models.Responses
{
    public class ServiceNotAvaliableResponse(string serviceName) : GrpcResponse
    {
        public string Title { get; } = "Service not available";
        public string Details { get; } = $"{serviceName} could not be reached.";
    }

    public class ErrorResponse(GrpcError error)
    {
        public string Title { get; } = error.Title;
        public string Details { get; } = error.Details;
        public string ErrorCode { get; } = error.ErrorCode;
    }

    public class ObjectResponse<T>
    {
        public T Data { get; set; }
    }
}

namespace CYVITIX.Service.Base.Services.Context
{
    /// <summary>The signed-in caller of the current request.</summary>
    public interface IRequestData
    {
        string UserId { get; }
        string TenantCode { get; }
    }

    /// <summary>Per request: read from the signed-in user's claims.</summary>
    public class RequestData(IHttpContextAccessor accessor) : IRequestData
    {
        private ClaimsPrincipal User => accessor.HttpContext?.User;

        public string UserId => User?.FindFirstValue(ClaimTypes.NameIdentifier);
        public string TenantCode => User?.FindFirstValue(CallMetadata.TenantCode);
    }

    /// <summary>Names of the call metadata entries that carry the caller to a gRPC server; Scope is the claim type of the caller's scopes.</summary>
    public static class CallMetadata
    {
        public const string UserId = "x-user-id";
        public const string TenantCode = "x-tenant-code";
        public const string Scope = "x-scope";
    }
}

namespace CYVITIX.Service.Base.Services.Discovery
{
    public interface IDiscoverableService<T> where T : class
    {
        Task<T> GetServiceAsync(CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Finds a gRPC server by service name in the "Discovery" configuration section and hands out a
    /// code-first client for it; null when no address is set or nothing listens there.
    /// </summary>
    public abstract class DiscoverableService<T> : IDiscoverableService<T> where T : class
    {
        private readonly IConfiguration _configuration;

        /// <summary>The service provider is taken as the maker's wrappers pass it; lookups need only the configuration.</summary>
        protected DiscoverableService(IServiceProvider services, IConfiguration configuration) => _configuration = configuration;

        private static readonly ConcurrentDictionary<string, GrpcChannel> Channels = new();
        private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(2);

        public abstract string ServiceName { get; }

        public virtual Task<T> GetServiceAsync(CancellationToken cancellationToken = default) => GetServiceAsync(ServiceName, cancellationToken);

        protected async Task<T> GetServiceAsync(string serviceName, CancellationToken cancellationToken = default)
        {
            string address = _configuration[$"Discovery:{serviceName}"];
            if (string.IsNullOrWhiteSpace(address) || !Uri.TryCreate(address, UriKind.Absolute, out Uri uri))
            {
                return null;
            }
            try
            {
                using var client = new TcpClient();
                using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                timeout.CancelAfter(ConnectTimeout);
                await client.ConnectAsync(uri.Host, uri.Port, timeout.Token).ConfigureAwait(false);
            }
            catch (Exception ex) when (ex is SocketException or OperationCanceledException)
            {
                return null;
            }
            return Channels.GetOrAdd(address, a => GrpcChannel.ForAddress(a)).CreateGrpcService<T>();
        }
    }
}

namespace CYVITIX.Service.Base.Controllers
{
    /// <summary>An API controller: a request body it cannot read is answered 400 before the action runs.</summary>
    [ApiController]
    public abstract class ApiController(ILogger logger) : ControllerBase
    {
        /// <summary>Bytes per message when a file is streamed to a gRPC server.</summary>
        protected const int FileUploadChunkSize = 64 * 1024;

        protected ILogger Logger { get; } = logger;

        protected CallContext ConfigureCallContext(IRequestData requestData, CancellationToken cancellationToken)
        {
            var headers = new Metadata
            {
                { CallMetadata.UserId, requestData.UserId ?? string.Empty },
                { CallMetadata.TenantCode, requestData.TenantCode ?? string.Empty },
            };
            return new CallContext(new CallOptions(headers, cancellationToken: cancellationToken));
        }

        protected CallContext ConfigureFileUploadContext(IRequestData requestData, CancellationToken cancellationToken) =>
            ConfigureCallContext(requestData, cancellationToken);

        protected IActionResult FormatResponse(GrpcResponse response, string actionName)
        {
            if (response is ServiceNotAvaliableResponse)
            {
                Logger.LogWarning("{Action}: service not available", actionName);
                return StatusCode(StatusCodes.Status503ServiceUnavailable, response);
            }
            return response?.Error != null ? FormatResponse(response.Error) : Ok(response);
        }

        protected IActionResult FormatResponse(GrpcError error)
        {
            int status = Enum.TryParse(error.ErrorCode, out ErrorCodes code) ? code switch
            {
                ErrorCodes.InvalidInput => StatusCodes.Status400BadRequest,
                ErrorCodes.NotFound => StatusCodes.Status404NotFound,
                _ => StatusCodes.Status409Conflict,
            } : StatusCodes.Status500InternalServerError;
            return StatusCode(status, new ErrorResponse(error));
        }

        protected IActionResult FormatDataResponse<T>(GrpcDataResponse<T> response, string actionName) => FormatResponse(response, actionName);

        protected IActionResult FormatListResponse<T>(GrpcListResponse<T> response, string actionName) => FormatResponse(response, actionName);
    }
}
