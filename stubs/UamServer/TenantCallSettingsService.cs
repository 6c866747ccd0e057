// Part of the stand-in for the UAM gRPC server (see Program.cs): the tenants' call settings and their audio.
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Enums;
using CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;
using CYVITIX.Uam.Contract.Models.TenantSettingsRequests;
using CYVITIX.Uam.Contract.Services;
using ProtoBuf.Grpc;

namespace UamServer;

/// <summary>The caller's tenant's call settings; streamed audio arrives in chunks, its name and message in headers.</summary>
public class TenantCallSettingsService(UamState state, ILogger<TenantCallSettingsService> logger) : ServiceBase(state, logger), ITenantCallSettingsService
{
    private const string FileNameHeader = "X-FileName";
    private const string MessageHeader = "X-Message";

    public Task<UamGenericResponse<TenantCallSettingsData>> GetTenantCallSettingsAsync(GetTenantCallSettingsRequest request, CallContext context = default) =>
        Run(() => FindTenant(CallerTenant(context)).Settings.TenantCallSettings);

    public Task<UamGenericResponse<TenantSettingData>> DeleteTenantCallSettingsAudioAsync(DeleteCallSettingsAudioRequest request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenantByIdOrCode(request.TenantId).Settings;
        var call = settings.TenantCallSettings;
        string location = request.CallSettingAudioFeature switch
        {
            CallSettingAudioFeature.CallWaiting => call.CallWaitingMessageAudioUrl,
            CallSettingAudioFeature.CallWaitingMusic => call.CallWaitingMusicUrl,
            CallSettingAudioFeature.CallHold => call.CallHoldMusicUri,
            CallSettingAudioFeature.AutoAttendantMenu => call.AutoAttendantMenuAudioUrl,
            CallSettingAudioFeature.AutoAttendantWelcome => call.AutoAttendantWelcomeAudioUrl,
            _ => call.OutOfHoursAudioUrl,
        };
        Require(location != null, $"There is no {request.CallSettingAudioFeature} audio to delete.");
        State.Media.Remove(location);
        switch (request.CallSettingAudioFeature)
        {
            case CallSettingAudioFeature.CallWaiting: (call.CallWaitingMessageAudioUrl, call.CallWaitingMessageAudioFileName) = (null, null); break;
            case CallSettingAudioFeature.CallWaitingMusic: (call.CallWaitingMusicUrl, call.CallWaitingMusicFileName) = (null, null); break;
            case CallSettingAudioFeature.CallHold: (call.CallHoldMusicUri, call.CallHoldMusicFileName) = (null, null); break;
            case CallSettingAudioFeature.AutoAttendantMenu: (call.AutoAttendantMenuAudioUrl, call.AutoAttendantMenuAudioFileName) = (null, null); break;
            case CallSettingAudioFeature.AutoAttendantWelcome: (call.AutoAttendantWelcomeAudioUrl, call.AutoAttendantWelcomeAudioFileName) = (null, null); break;
            default: (call.OutOfHoursAudioUrl, call.OutOfHoursAudioFileName) = (null, null); break;
        }
        return settings;
    });

    public Task<UamGenericResponse<TenantSettingData>> UpdateCallWaitingDetailsAsync(UpdateCallWaitingMessageAndAudioRequestCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(CallerTenant(context)).Settings;
        var call = settings.TenantCallSettings;
        call.CallWaitingMessage = request.Message;
        call.CallWaitingTimeOutInSeconds = request.CallWaitingTimeOutInSeconds ?? call.CallWaitingTimeOutInSeconds;
        if (StoreAudio(settings.TenantCode, request.Audio, Header(context, UpdateCallWaitingMessageAndAudioRequestCommand.FileNameAudioHeader)) is { } audio)
        {
            (call.CallWaitingMessageAudioUrl, call.CallWaitingMessageAudioFileName) = audio;
        }
        if (StoreAudio(settings.TenantCode, request.WaitingMusic, Header(context, UpdateCallWaitingMessageAndAudioRequestCommand.FileNameMusicHeader)) is { } music)
        {
            (call.CallWaitingMusicUrl, call.CallWaitingMusicFileName) = music;
        }
        return settings;
    });

    public async Task<UamGenericResponse<TenantSettingData>> UpdateCallHoldingDetailsAsync(IAsyncEnumerable<UpdateCallHoldingMessageAndAudioRequestCommand> request, CallContext context = default)
    {
        byte[] audio = await Join(request.Select(c => c.Audio), context);
        return await Run(() => Streamed(context, audio, (call, stored, message) =>
        {
            call.CallHoldMessage = message;
            (call.CallHoldMusicUri, call.CallHoldMusicFileName) = stored ?? (call.CallHoldMusicUri, call.CallHoldMusicFileName);
        }));
    }

    public async Task<UamGenericResponse<TenantSettingData>> UpdateOutOfHoursDetailsAsync(IAsyncEnumerable<UpdateOutOfHoursMessageAndAudioRequestCommand> request, CallContext context = default)
    {
        byte[] audio = await Join(request.Select(c => c.Audio), context);
        return await Run(() => Streamed(context, audio, (call, stored, message) =>
        {
            call.OutOfHoursMessage = message;
            (call.OutOfHoursAudioUrl, call.OutOfHoursAudioFileName) = stored ?? (call.OutOfHoursAudioUrl, call.OutOfHoursAudioFileName);
        }));
    }

    public async Task<UamGenericResponse<TenantSettingData>> UpdateAutoAttendantMenuDetailsAsync(IAsyncEnumerable<UpdateAutoAttendantMenuMessageAndAudioCommandRequest> request, CallContext context = default)
    {
        byte[] audio = await Join(request.Select(c => c.Audio), context);
        return await Run(() => Streamed(context, audio, (call, stored, message) =>
        {
            call.AutoAttendantMenuMessage = message;
            (call.AutoAttendantMenuAudioUrl, call.AutoAttendantMenuAudioFileName) = stored ?? (call.AutoAttendantMenuAudioUrl, call.AutoAttendantMenuAudioFileName);
        }));
    }

    public async Task<UamGenericResponse<TenantSettingData>> UpdateAutoAttendantWelcomeDetailsAsync(IAsyncEnumerable<UpdateAutoAttendantWelcomeMessageAndAudioCommandRequest> request, CallContext context = default)
    {
        byte[] audio = await Join(request.Select(c => c.Audio), context);
        return await Run(() => Streamed(context, audio, (call, stored, message) =>
        {
            call.AutoAttendantWelcomeMessage = message;
            (call.AutoAttendantWelcomeAudioUrl, call.AutoAttendantWelcomeAudioFileName) = stored ?? (call.AutoAttendantWelcomeAudioUrl, call.AutoAttendantWelcomeAudioFileName);
        }));
    }

    public Task<UamGenericResponse<TenantSettingData>> UpdateCallRoutingDetailsAsync(UpdateCallRoutingSettingsRequestCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(CallerTenant(context)).Settings;
        var call = settings.TenantCallSettings;
        call.AutoAttendantMenuMessage = request.MenuMessage;
        call.AutoAttendantWelcomeMessage = request.WelcomeMessage;
        call.RCAutoAttendantWelcomeMessage = request.RCAutoAttendantWelcomeMessage;
        if (StoreAudio(settings.TenantCode, request.MenuAudio, Header(context, UpdateCallRoutingSettingsRequestCommand.MenuMessageAudioHeader)) is { } menu)
        {
            (call.AutoAttendantMenuAudioUrl, call.AutoAttendantMenuAudioFileName) = menu;
        }
        if (StoreAudio(settings.TenantCode, request.WelcomeAudio, Header(context, UpdateCallRoutingSettingsRequestCommand.WelcomeMessageAudioHeader)) is { } welcome)
        {
            (call.AutoAttendantWelcomeAudioUrl, call.AutoAttendantWelcomeAudioFileName) = welcome;
        }
        return settings;
    });

    public Task<UamGenericListResponse<FailedLocalNumberData>> UploadLocalNumbersAsync(UploadLocalNumbersCommandRequest request, CallContext context = default) => RunList(() =>
    {
        var tenant = FindTenant(CallerTenant(context));
        var failed = new List<FailedLocalNumberData>();
        foreach (var row in request.Numbers ?? [])
        {
            string number = row.Number?.Trim();
            string reason = string.IsNullOrEmpty(number) ? "No number."
                : tenant.LocalNumbers.Any(n => n.Number == number) ? "The tenant already holds this number."
                : null;
            if (reason != null)
            {
                failed.Add(new FailedLocalNumberData { Number = row.Number, ShortCode = row.ShortCode, Reason = reason });
                continue;
            }
            row.Number = number;
            tenant.LocalNumbers.Add(row);
        }
        return failed;
    });

    private static async Task<byte[]> Join(IAsyncEnumerable<byte[]> chunks, CallContext context)
    {
        using var joined = new MemoryStream();
        await foreach (var chunk in chunks.WithCancellation(context.CancellationToken))
        {
            joined.Write(chunk ?? []);
        }
        return joined.ToArray();
    }

    /// <summary>Stores a streamed upload under the file name and message its call's headers carry.</summary>
    private TenantSettingData Streamed(CallContext context, byte[] audio, Action<TenantCallSettingsData, (string, string)?, string> apply)
    {
        var settings = FindTenant(CallerTenant(context)).Settings;
        apply(settings.TenantCallSettings, StoreAudio(settings.TenantCode, audio, Header(context, FileNameHeader)), Header(context, MessageHeader));
        return settings;
    }
}
