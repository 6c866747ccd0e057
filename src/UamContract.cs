using CYVITIX.Service.Base.Models.Discovery;

namespace cyvitix.uam.contract;

/// <summary>
/// Service contract of the user access management service, used for service discovery and registration.
/// </summary>
/// <remarks>
/// The service version is derived from the assembly's version information.
/// The service URL defaults to a localhost endpoint and can be overridden.
/// </remarks>
public class UamContract : IServiceContract
{
    public string ServiceName => "CYVITIX.Uam";
    /// <summary>
    /// Taken from the assembly version, so it changes with each build's version number and is empty
    /// text if the assembly has none.
    /// </summary>
    public string ServiceVersion { get; } = $"{typeof(UamContract).Assembly.GetName().Version}";
    /// <summary>
    /// Settable so hosting configuration can replace the localhost default.
    /// </summary>
    public string ServiceUrl { get; set; } = "https://localhost:5077";
}
