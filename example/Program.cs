// The gateway host's part (the maker's gateway is not here): it loads the UAM module, signs the
// caller in from request headers and serves the module's controllers.
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Authentication;
using CYVITIX.Service.Base.Authentication;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Uam.Contract;
using ServiceRegister;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddModule<UamModule>();
builder.Services.AddControllers()
    .AddApplicationPart(typeof(UamModule).Assembly)
    .AddJsonOptions(json => json.JsonSerializerOptions.Converters.Add(new JsonStringEnumConverter()));
builder.Services.AddHttpContextAccessor();
builder.Services.AddScoped<IRequestData, RequestData>();
builder.Services.AddAuthentication(HeaderSignInHandler.SchemeName)
    .AddScheme<AuthenticationSchemeOptions, HeaderSignInHandler>(HeaderSignInHandler.SchemeName, null);
builder.Services.AddAuthorization(auth => auth.AddPolicy("Guardian.Scope.Admin", policy => policy.RequireClaim(CallMetadata.Scope, "admin")));

var app = builder.Build();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.Run();

/// <summary>Lets the tests host this program.</summary>
public partial class Program
{
}
