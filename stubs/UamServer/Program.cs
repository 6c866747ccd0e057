// Stand-in for the UAM gRPC server, a separate program of the maker's that is not here. It serves
// the module's seven code-first contracts over in-memory state, on the address in its settings.
using Microsoft.AspNetCore.Server.Kestrel.Core;
using ProtoBuf.Grpc.Server;
using cyvitix.uam.contract;

namespace UamServer;

public static class ServerProgram
{
    public static void Main(string[] args) => Build(args).Run();

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var contract = new UamContract();
        builder.Configuration.GetSection("UamContract").Bind(contract);
        builder.WebHost.UseUrls(contract.ServiceUrl);
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureEndpointDefaults(endpoint => endpoint.Protocols = HttpProtocols.Http2));
        // The module sends voicemail up to 5 MB and audio up to 10 MB, past gRPC's default 4 MB.
        builder.Services.AddCodeFirstGrpc(grpc => grpc.MaxReceiveMessageSize = null);
        builder.Services.AddSingleton<UamState>();

        var app = builder.Build();
        app.MapGrpcService<UamService>();
        app.MapGrpcService<EmailService>();
        app.MapGrpcService<LicenseService>();
        app.MapGrpcService<CallDispositionsService>();
        app.MapGrpcService<TenantSettingsService>();
        app.MapGrpcService<TenantCallSettingsService>();
        app.MapGrpcService<TenantPhoneNumberService>();
        return app;
    }
}
