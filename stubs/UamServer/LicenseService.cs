// Part of the stand-in for the UAM gRPC server (see Program.cs): the tenants' seat licences.
using CYVITIX.Service.Base.Constants;
using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Services;
using ProtoBuf.Grpc;

namespace UamServer;

/// <summary>The caller's tenant's seat licences: the product's own data, not a check on this software.</summary>
public class LicenseService(UamState state, ILogger<LicenseService> logger) : ServiceBase(state, logger), ILicenseService
{
    public Task<UamGenericResponse<LicenseData>> EnableLicenseFeature(EnableLicenceFeatureRequest request, CallContext context = default) => Run(() =>
    {
        var license = FindLicense(context, request.Id);
        MergeFeatures(license, request.FeatureSettings);
        license.Name = request.Name ?? license.Name;
        return license;
    });

    public Task<UamGenericListResponse<LicenseData>> GetLicenseDetails(GetLicenseRequest request, CallContext context = default) =>
        RunList(() => FindTenant(CallerTenant(context)).Licenses);

    public Task<UamGenericResponse<TenantLicenseDetailsData>> GetTenantLicenseInfo(GetTenantLicenseInfoRequest request, CallContext context = default) => Run(() =>
    {
        var tenant = FindTenant(CallerTenant(context));
        var users = State.Users.Values.Where(u => u.TenantCode == tenant.Settings.TenantCode).ToList();
        var types = tenant.Licenses.Select(l => $"{l.Type}").Concat(tenant.License.Purchased.Select(p => p.Type)).Distinct().ToList();
        int Purchased(string type) => tenant.License.Purchased.Where(p => p.Type == type).Sum(p => p.Count);
        int Assigned(string type) => users.Count(u => $"{u.LicenseType}" == type);
        return new TenantLicenseDetailsData
        {
            TenantCode = tenant.Settings.TenantCode,
            Purchased = types.Select(t => new LicenseCountData { Type = t, Count = Purchased(t) }).ToList(),
            Assigned = types.Select(t => new LicenseCountData { Type = t, Count = Assigned(t) }).ToList(),
            Available = types.Select(t => new LicenseCountData { Type = t, Count = Math.Max(0, Purchased(t) - Assigned(t)) }).ToList(),
        };
    });

    public Task<UamGenericResponse<LicenseData>> CreateLicense(LicenseRequest request, CallContext context = default) => Run(() =>
    {
        var tenant = FindTenant(CallerTenant(context));
        if (tenant.Licenses.Any(l => l.Type == request.Type || l.Id == request.Id))
        {
            throw Exists(request.Type);
        }
        var license = new LicenseData
        {
            Id = string.IsNullOrWhiteSpace(request.Id) ? $"{Guid.NewGuid()}" : request.Id,
            TenantCode = tenant.Settings.TenantCode,
            Type = request.Type,
            Name = $"{request.Type}",
            Description = request.Description,
        };
        MergeFeatures(license, request.FeatureSettings);
        tenant.Licenses.Add(license);
        return license;
    });

    public Task<UamGenericResponse<LicenseData>> UpdateLicense(LicenseRequest request, CallContext context = default) => Run(() =>
    {
        var license = FindLicense(context, request.Id);
        if (FindTenant(CallerTenant(context)).Licenses.Any(l => l.Type == request.Type && l != license))
        {
            throw Exists(request.Type);
        }
        MergeFeatures(license, request.FeatureSettings);
        license.Type = request.Type;
        license.Description = request.Description ?? license.Description;
        license.FeatureSettings.RemoveAll(f => request.RemovedFeatures?.Contains(f.Name) == true);
        return license;
    });

    private static FaultException Exists(LicenseType type) =>
        new(Error(ErrorCodes.AlreadyExists, "License exists", $"The tenant already has a {type} license."));

    private LicenseData FindLicense(CallContext context, string id) =>
        FindTenant(CallerTenant(context)).Licenses.FirstOrDefault(l => l.Id == id) ?? throw new FaultException(NotFound("License", id));

    private static void MergeFeatures(LicenseData license, List<FeatureData> features)
    {
        Require((features ?? []).All(f => !string.IsNullOrWhiteSpace(f.Name)), "Every feature needs a name.");
        foreach (var feature in features ?? [])
        {
            license.FeatureSettings.RemoveAll(f => f.Name == feature.Name);
            license.FeatureSettings.Add(feature);
        }
    }
}
