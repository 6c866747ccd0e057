// Part of the stand-in for the UAM gRPC server (see Program.cs): the tenants' call dispositions.
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.CallDisposition;
using CYVITIX.Uam.Contract.Services;
using ProtoBuf.Grpc;

namespace UamServer;

/// <summary>The caller's tenant's call dispositions, numbered 1..n in order; every call answers the whole list.</summary>
public class CallDispositionsService(UamState state, ILogger<CallDispositionsService> logger) : ServiceBase(state, logger), ITenantCallDispostionsService
{
    public Task<UamGenericListResponse<CallDispositionData>> GetTenantCallDispositions(AddCallDispositionRequest request, CallContext context = default) =>
        RunList(() => Dispositions(context));

    public Task<UamGenericListResponse<CallDispositionData>> AddCallDisposition(AddCallDispositionRequest request, CallContext context = default) => RunList(() =>
    {
        Require(!string.IsNullOrWhiteSpace(request.Name), "A call disposition needs a name.");
        var list = Dispositions(context);
        list.Add(new CallDispositionData
        {
            Id = $"{Guid.NewGuid()}",
            TenantCode = CallerTenant(context),
            Name = request.Name.Trim(),
            Description = request.Description,
            Position = list.Count + 1,
        });
        return list;
    });

    public Task<UamGenericListResponse<CallDispositionData>> UpdateCallDisposition(UpdateCallDispositionRequest request, CallContext context = default) => RunList(() =>
    {
        var list = Dispositions(context);
        var disposition = Find(list, request.Id);
        disposition.Name = string.IsNullOrWhiteSpace(request.Name) ? disposition.Name : request.Name.Trim();
        disposition.Description = request.Description ?? disposition.Description;
        return list;
    });

    public Task<UamGenericListResponse<CallDispositionData>> ChangePosition(ChangeCallDispositionOrderRequest request, CallContext context = default) => RunList(() =>
    {
        var list = Dispositions(context);
        var disposition = Find(list, request.Id);
        list.Remove(disposition);
        list.Insert(Math.Clamp(request.Position, 1, list.Count + 1) - 1, disposition);
        return Renumber(list);
    });

    public Task<UamGenericListResponse<CallDispositionData>> DeleteCallDisposition(DeleteCallDispositionRequest request, CallContext context = default) => RunList(() =>
    {
        var list = Dispositions(context);
        list.Remove(Find(list, request.Id));
        return Renumber(list);
    });

    /// <summary>The tenant's list itself, kept in position order.</summary>
    private List<CallDispositionData> Dispositions(CallContext context) => FindTenant(CallerTenant(context)).Dispositions;

    private static CallDispositionData Find(List<CallDispositionData> list, string id) =>
        list.FirstOrDefault(d => d.Id == id) ?? throw new FaultException(NotFound("Call disposition", id));

    private static List<CallDispositionData> Renumber(List<CallDispositionData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Position = i + 1;
        }
        return list;
    }
}
