// Stand-in for the sign-in service (not rebuilt): the caller comes from the request headers
// X-User-Id, X-Tenant-Code and X-Scope (space-separated). No X-User-Id, no caller.
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using CYVITIX.Service.Base.Services.Context;

namespace CYVITIX.Service.Base.Authentication;

public class HeaderSignInHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
    : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
    public const string SchemeName = "Headers";

    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        string userId = Request.Headers["X-User-Id"];
        if (string.IsNullOrWhiteSpace(userId))
        {
            return Task.FromResult(AuthenticateResult.NoResult());
        }
        var claims = new List<Claim> { new(ClaimTypes.NameIdentifier, userId) };
        string tenantCode = Request.Headers["X-Tenant-Code"];
        if (!string.IsNullOrWhiteSpace(tenantCode))
        {
            claims.Add(new Claim(CallMetadata.TenantCode, tenantCode));
        }
        string scopes = Request.Headers["X-Scope"];
        claims.AddRange((scopes ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => new Claim(CallMetadata.Scope, s)));
        var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, SchemeName));
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(principal, SchemeName)));
    }
}
