// Part of the stand-in for the UAM gRPC server (see Program.cs): the tenants and their settings, v1 and v2.
using System.Text.Json;
using CYVITIX.Service.Base.Constants;
using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;
using CYVITIX.Uam.Contract.Models.TenantSettingsRequests;
using CYVITIX.Uam.Contract.Services;
using CYVITIX.Uam.Contract.Validation;
using ProtoBuf.Grpc;

namespace UamServer;

/// <summary>Tenants, v1 and v2 alike: one record per tenant code.</summary>
public class TenantSettingsService(UamState state, ILogger<TenantSettingsService> logger) : ServiceBase(state, logger), ITenantSettingsService
{
    /// <summary>The feature catalog ships beside the server as a plain data file.</summary>
    private static readonly Lazy<FeatureCatalogData> Catalog = new(() =>
        JsonSerializer.Deserialize<FeatureCatalogData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "feature-catalog.json")), JsonSerializerOptions.Web));

    public Task<UamGenericResponse<TenantSettingData>> GetTenantSettingsAsync(GetTenantSettingsRequest request, CallContext context = default) =>
        Run(() => FindTenant(request.TenantCode).Settings);

    public Task<UamGenericResponse<GetTenantPhoneNumbersData>> GetTenantPhoneNumbersAsync(GetTenantPhoneNumbersRequest request, CallContext context = default) => Run(() =>
    {
        var numbers = FindTenant(request.TenantCode).PhoneNumbers
            .Where(n => request.AllocationType == null || string.Equals(n.AllocationType, request.AllocationType, StringComparison.OrdinalIgnoreCase))
            .Where(n => request.IsUsed == null || (n.IsUsed == true) == request.IsUsed)
            .ToList();
        return Usage(numbers.Skip(request.Skip).Take(request.Top), numbers.Count);
    });

    public Task<UamGenericResponse<GetTenantPhoneNumbersData>> GetDialOutNumbersAsync(GetTenantPhoneNumbersRequest request, CallContext context = default) => Run(() =>
    {
        var numbers = FindTenant(CallerTenant(context)).PhoneNumbers
            .Where(n => n.AllocationType == TenantPhoneNumberData.AnyTypeAllocation || string.Equals(n.AllocationType, request.ClientType, StringComparison.OrdinalIgnoreCase))
            .ToList();
        return Usage(numbers, numbers.Count);
    });

    public Task<UamGenericResponse<TenantSettingData>> DeleteCompanyLogoAsync(DeleteCompanyLogoRequest request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        Require(settings.CompanyLogo != null, "The tenant has no company logo.");
        State.Media.Remove(settings.CompanyLogo.Location);
        settings.CompanyLogo = null;
        return Modified(settings, context);
    });

    public Task<UamGenericResponse<TenantSettingData>> CreateTenantSettingsAsync(CreateTenantSettingsRequest request, CallContext context = default) => Run(() =>
    {
        var tenant = NewTenant(request.TenantCode, context);
        var settings = tenant.Settings;
        settings.UploadCallRecord = request.UploadCallRecord ?? settings.UploadCallRecord;
        settings.UploadUnAnsweredCallRecord = request.UploadUnAnsweredCallRecord ?? settings.UploadUnAnsweredCallRecord;
        settings.CreateActivityRecord = request.CreateActivityRecord ?? settings.CreateActivityRecord;
        settings.RecordAllCalls = request.RecordAllCalls ?? settings.RecordAllCalls;
        settings.TranscribeAllCalls = request.TranscribeAllCalls ?? settings.TranscribeAllCalls;
        settings.ProvideContactScheduleWithContact = request.ProvideContactScheduleWithContact ?? settings.ProvideContactScheduleWithContact;
        settings.BookmarkLength = request.BookmarkLength ?? settings.BookmarkLength;
        settings.DrameRixProductName = request.DrameRixProductName;
        settings.SmsHeader = request.SmsHeader;
        if (!string.IsNullOrWhiteSpace(request.PhoneNumber))
        {
            settings.PhoneNumber = new PhoneNumberData { Number = request.PhoneNumber.Trim() };
        }
        foreach (var (number, allocationType) in request.PhoneNumbers ?? [])
        {
            tenant.PhoneNumbers.Add(new TenantPhoneNumberData
            {
                PhoneNumber = number,
                AllocationType = allocationType ?? TenantPhoneNumberData.AnyTypeAllocation,
                TenantCode = settings.TenantCode,
                CreatedDate = DateTime.UtcNow,
            });
        }
        return settings;
    });

    public Task<UamGenericResponse<TenantSettingData>> UpdateTenantSettings(UpdateTenantSettingsRequestCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(CallerTenant(context)).Settings;
        if (request.TenantSettings is { } tenant)
        {
            settings.OutboundCountryCode = tenant.OutboundCountryCode ?? settings.OutboundCountryCode;
            settings.DrameRixProductName = tenant.DrameRixProductName ?? settings.DrameRixProductName;
            settings.SmsHeader = tenant.SmsHeader ?? settings.SmsHeader;
            settings.UploadCallRecord = tenant.UploadCallRecord ?? settings.UploadCallRecord;
            settings.UploadUnAnsweredCallRecord = tenant.UploadUnAnsweredCallRecord ?? settings.UploadUnAnsweredCallRecord;
            settings.CreateActivityRecord = tenant.CreateActivityRecord ?? settings.CreateActivityRecord;
            settings.RecordAllCalls = tenant.RecordAllCalls ?? settings.RecordAllCalls;
            settings.TranscribeAllCalls = tenant.TranscribeAllCalls ?? settings.TranscribeAllCalls;
            settings.ProvideContactScheduleWithContact = tenant.ProvideContactScheduleWithContact ?? settings.ProvideContactScheduleWithContact;
            settings.EnableVoicemail = tenant.EnableVoicemail ?? settings.EnableVoicemail;
            settings.BookmarkLength = tenant.BookmarkLength ?? settings.BookmarkLength;
            settings.VoicemailDialTimeoutInSeconds = tenant.VoicemailDialTimeoutInSeconds ?? settings.VoicemailDialTimeoutInSeconds;
            settings.VoicemailCallRecordingDurationInSeconds = tenant.VoicemailCallRecordingDurationInSeconds ?? settings.VoicemailCallRecordingDurationInSeconds;
            settings.PhoneNumber = tenant.PhoneNumber ?? settings.PhoneNumber;
            settings.CrmFallbackUserId = tenant.CrmFallbackUserId ?? settings.CrmFallbackUserId;
            settings.MemberCanHaveMultipleTeams = tenant.MemberCanHaveMultipleTeams ?? settings.MemberCanHaveMultipleTeams;
        }
        if (request.CallSettings is { } call)
        {
            var target = settings.TenantCallSettings;
            target.CallNonAnswerTimeOutInSeconds = call.CallNonAnswerTimeOutInSeconds ?? target.CallNonAnswerTimeOutInSeconds;
            target.IsCallDispositionNotMandatory = call.IsCallDispositionNotMandatory ?? target.IsCallDispositionNotMandatory;
            target.IsWebCallDisabled = call.IsWebCallDisabled ?? target.IsWebCallDisabled;
            target.LocalTimeZoneId = call.LocalTimeZoneId ?? target.LocalTimeZoneId;
            target.RCAutoAttendantWelcomeMessage = call.RCAutoAttendantWelcomeMessage ?? target.RCAutoAttendantWelcomeMessage;
            target.AgentNotAvailableMessage = call.AgentNotAvailableMessage ?? target.AgentNotAvailableMessage;
            target.TeamAgentsNotAvailableMessage = call.TeamAgentsNotAvailableMessage ?? target.TeamAgentsNotAvailableMessage;
            target.MaxAllowedBookmarks = call.MaxAllowedBookmarks ?? target.MaxAllowedBookmarks;
            target.CapturedExternalDivertCall = call.CapturedExternalDivertCall ?? target.CapturedExternalDivertCall;
            target.DontRetryBusyTeamMembers = call.DontRetryBusyTeamMembers ?? target.DontRetryBusyTeamMembers;
            target.MaxConferenceMembers = call.MaxConferenceMembers ?? target.MaxConferenceMembers;
            target.CapturedExternalForwardCall = call.CapturedExternalForwardCall ?? target.CapturedExternalForwardCall;
            target.GdprDefaultValue = call.GdprDefaultValue ?? target.GdprDefaultValue;
            target.IsGdprDisabled = call.IsGdprDisabled ?? target.IsGdprDisabled;
            target.CallRecordDisableForUnknownContact = call.CallRecordDisableForUnknownContact ?? target.CallRecordDisableForUnknownContact;
            target.ObjectCallRecordDisableFieldName = call.ObjectCallRecordDisableFieldName ?? target.ObjectCallRecordDisableFieldName;
            target.AllowedBookmarkTypes = call.AllowedBookmarkTypes ?? target.AllowedBookmarkTypes;
            target.VoiceControlActions = call.VoiceControlActions ?? target.VoiceControlActions;
            target.ActionEngineActions = call.ActionEngineActions ?? target.ActionEngineActions;
            target.BlockedNumbers = call.BlockedNumbers ?? target.BlockedNumbers;
            target.AgentToAgentSalesforceSyncMode = call.AgentToAgentSalesforceSyncMode ?? target.AgentToAgentSalesforceSyncMode;
            target.AgentToAgentTranscriptionEnabled = call.AgentToAgentTranscriptionEnabled ?? target.AgentToAgentTranscriptionEnabled;
            target.AgentToAgentSkipCalleeProcessing = call.AgentToAgentSkipCalleeProcessing ?? target.AgentToAgentSkipCalleeProcessing;
            target.MemberCanHaveMultipleTeams = call.MemberCanHaveMultipleTeams ?? target.MemberCanHaveMultipleTeams;
            target.PauseRecordingAndTranscriptForCallsOnHold = call.PauseRecordingAndTranscriptForCallsOnHold ?? target.PauseRecordingAndTranscriptForCallsOnHold;
            target.CrmCallResultSource = call.CrmCallResultSource ?? target.CrmCallResultSource;
        }
        return Modified(settings, context);
    });

    public Task<UamGenericResponse<TenantSettingData>> SetActiveVoicemailAsync(SetActiveVoicemailTenantRequest request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenantByIdOrCode(request.TenantId).Settings;
        ActivateVoicemail(settings, request.VoicemailId);
        return Modified(settings, context);
    });

    public Task<UamGenericResponse<TenantSettingData>> UpdateBusinessHoursAsync(UpdateBusinessHoursRequestCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        foreach (var slot in request.Timeslots ?? [])
        {
            Require(Enum.TryParse<DayOfWeek>(slot.DayOfTheWeek, true, out _), $"Unknown day '{slot.DayOfTheWeek}'.");
            Require(TimeOnly.TryParse(slot.StartTime, out var start) && TimeOnly.TryParse(slot.EndTime, out var end) && start < end,
                $"{slot.DayOfTheWeek}: the start time must be a time before the end time.");
        }
        if (!string.IsNullOrEmpty(request.LocalTimezoneId))
        {
            Require(TimeZoneInfo.TryFindSystemTimeZoneById(request.LocalTimezoneId, out _), $"Unknown time zone '{request.LocalTimezoneId}'.");
            settings.TenantCallSettings.LocalTimeZoneId = request.LocalTimezoneId;
        }
        settings.BusinessHours = request.Timeslots ?? [];
        return Modified(settings, context);
    });

    public Task<UamGenericResponse<TenantSettingData>> UpdateSmsHeaderAsync(UpdateSmsHeaderRequestCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        settings.SmsHeader = request.SmsHeader;
        return Modified(settings, context);
    });

    public Task<UamGenericResponse<TenantSettingData>> UpdateUserStatusesAsync(UpdateUserStatusesRequestCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        var statuses = request.UserStatuses ?? [];
        Require(statuses.All(s => !string.IsNullOrWhiteSpace(s.Name)), "Every user status needs a name.");
        statuses.Where(s => string.IsNullOrEmpty(s.Id)).ToList().ForEach(s => s.Id = $"{Guid.NewGuid()}");
        settings.UserStatuses = statuses;
        return Modified(settings, context);
    });

    public Task<UamGenericResponse<TenantSettingData>> UpdateCompanyLogoAsync(UpdateCompanyLogoRequestCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        Require(request.Logo?.Length > 0, "The logo file is empty.");
        string fileName = string.IsNullOrWhiteSpace(request.FileNameHeader) ? "logo" : request.FileNameHeader;
        if (settings.CompanyLogo != null)
        {
            State.Media.Remove(settings.CompanyLogo.Location);
        }
        settings.CompanyLogo = new MediaInfoData { Location = StoreMedia(settings.TenantCode, fileName, request.Logo), FileName = fileName };
        return Modified(settings, context);
    });

    public Task<UamGenericListResponse<ActionDefinitionData>> GetActionDefinitionsAsync(GetActionDefinitionRequest request, CallContext context = default) =>
        RunList(() => FindTenant(CallerTenant(context)).Actions, 0, request.RequestedItems);

    public Task<UamGenericListResponse<ActionDefinitionData>> CreateActionDefinitionsAsync(CreateActionDefinitionRequest request, CallContext context = default) => RunList(() =>
    {
        var tenant = FindTenant(CallerTenant(context));
        var created = (request.ActionDefinitions ?? []).Select(a => new ActionDefinitionData
        {
            ActionType = ParseEnum<ActionType>(a.ActionType, "Action type"),
            Tags = a.Tags ?? [],
            IsActive = true,
            TenantCode = tenant.Settings.TenantCode,
            CreatedDate = DateTime.UtcNow,
            CreatedBy = CallerId(context),
        }).ToList();
        tenant.Actions.AddRange(created);
        return created;
    });

    public Task<UamGenericListResponse<ActionDefinitionData>> UpdateActionDefinitionsAsync(UpdateBulkActionDefinitionsRequest request, CallContext context = default) => RunList(() =>
    {
        var actions = FindTenant(CallerTenant(context)).Actions;
        var changes = request.ActionDefinitions ?? [];
        var targets = changes.Select(c => actions.FirstOrDefault(a => a.Id == c.Id) ?? throw new FaultException(NotFound("Action definition", c.Id))).ToList();
        for (int i = 0; i < targets.Count; i++)
        {
            targets[i].ActionType = changes[i].ActionType ?? targets[i].ActionType;
            targets[i].Tags = changes[i].Tags ?? targets[i].Tags;
            targets[i].IsActive = changes[i].IsActive;
            targets[i].ModifiedDate = DateTime.UtcNow;
            targets[i].ModifiedBy = CallerId(context);
        }
        return targets;
    });

    public Task<UamGenericResponse<TenantSettingData>> DeleteVoicemailAsync(DeleteTenantVoicemailRequest request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenantByIdOrCode(request.TenantId).Settings;
        var voicemail = FindVoicemail(settings, request.VoicemailId);
        Require(voicemail.IsActive != true, "The active voicemail cannot be deleted.");
        settings.Voicemails.Remove(voicemail);
        State.Media.Remove(voicemail.AudioUrl);
        return Modified(settings, context);
    });

    public Task<UamGenericResponse<TenantSettingData>> UploadVoicemailAsync(UploadTenantVoicemailRequestCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenantByIdOrCode(request.TenantId).Settings;
        var audio = request.Voicemail ?? [];
        string error = VoicemailMediaConstraints.GetBytePayloadErrorMessage(request.DataFileName, audio.Length);
        Require(error == null, error);
        if (audio.Length > 0)
        {
            AddVoicemail(settings, audio, request.DataFileName, null).DurationInSeconds = request.DurationInSeconds;
        }
        settings.EnableVoicemail = request.EnableVoicemail ?? settings.EnableVoicemail;
        settings.VoicemailDialTimeoutInSeconds = request.VoicemailDialTimeoutInSeconds ?? settings.VoicemailDialTimeoutInSeconds;
        return Modified(settings, context);
    });

    public Task<TenantListResponse> GetAvailableTenantsAsync(TenantListRequest request, CallContext context = default)
    {
        lock (State.Gate)
        {
            var found = Filter(request.SearchTerm, request.TenantCode, request.Name, request.IsDeleted, request.CreatedFrom, request.CreatedTo, request.SortBy, request.SortDirection);
            var page = PageOf(found, request.PageOffset, request.PageSize);
            return Task.FromResult(new TenantListResponse
            {
                Tenants = page.Select(t => new TenantInfo { Id = t.Settings.Id, Name = t.Name }).ToList(),
                TotalItems = found.Count,
                Pagination = Page(page.Count, request.PageOffset, request.PageSize),
            });
        }
    }

    public Task<GetClientsResponse> GetClientsAsync(GetClientsRequest request, CallContext context = default)
    {
        lock (State.Gate)
        {
            var found = Filter(request.SearchTerm, request.TenantCode, request.Name, request.IsDeleted, request.CreatedFrom, request.CreatedTo, request.SortBy, request.SortDirection);
            var page = PageOf(found, request.PageOffset, request.PageSize);
            return Task.FromResult(new GetClientsResponse
            {
                Clients = page.Select(t => new ClientData
                {
                    Id = t.Settings.Id,
                    TenantCode = t.Settings.TenantCode,
                    Name = t.Name,
                    Description = t.Description,
                    CRMDetails = t.Settings.CRMInfo,
                    VoipDetails = t.VoipInfo,
                    LicenseInfo = t.License,
                    ApplicationUrl = t.ApplicationUrl,
                    IsDeleted = t.Settings.IsDeleted,
                    CreatedDate = t.Settings.CreatedDate,
                    CreatedBy = t.Settings.CreatedBy,
                    ModifiedDate = t.Settings.ModifiedDate,
                    ModifiedBy = t.Settings.ModifiedBy,
                }).ToList(),
                TotalItems = found.Count,
                Pagination = Page(page.Count, request.PageOffset, request.PageSize),
            });
        }
    }

    public Task<UamGenericResponse<TenantDetailsData>> GetTenantDetailsAsync(GetTenantSettingsRequest request, CallContext context = default) => Run(() =>
    {
        var tenant = FindTenant(request.TenantCode);
        var s = tenant.Settings;
        return new TenantDetailsData
        {
            TenantCode = s.TenantCode,
            Name = tenant.Name,
            Description = tenant.Description,
            ApplicationUrl = tenant.ApplicationUrl,
            DrameRixProductName = s.DrameRixProductName,
            SmsHeader = s.SmsHeader,
            EnableVoicemail = s.EnableVoicemail,
            BookmarkLength = s.BookmarkLength,
            VoicemailDialTimeoutInSeconds = s.VoicemailDialTimeoutInSeconds,
            VoicemailCallRecordingDurationInSeconds = s.VoicemailCallRecordingDurationInSeconds,
            TenantCallSettings = s.TenantCallSettings,
            Voicemails = s.Voicemails,
            BusinessHours = s.BusinessHours,
            UserStatuses = s.UserStatuses,
            CrmFallbackUserId = s.CrmFallbackUserId,
            CRMInfo = s.CRMInfo,
            OutboundCountryCode = s.OutboundCountryCode,
            Id = s.Id,
            CreatedDate = s.CreatedDate,
            CreatedBy = s.CreatedBy,
            ModifiedDate = s.ModifiedDate,
            IsDeleted = s.IsDeleted,
            DeletedDateTime = s.DeletedDateTime,
            AiSettings = s.AiSettings,
            VoipInfo = tenant.VoipInfo,
            License = tenant.License,
            PbxDetails = s.PbxDetails,
            ProductLicenses = ProductLicenses(tenant),
        };
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> CreateTenantAsync(CreateTenantRequest request, CallContext context = default) => Run(() =>
    {
        Require(!string.IsNullOrWhiteSpace(request.Name), "A tenant name is required.");
        var tenant = NewTenant(request.TenantCode, context);
        var s = tenant.Settings;
        tenant.Name = request.Name.Trim();
        tenant.Description = request.Description;
        tenant.ApplicationUrl = request.ApplicationUrl;
        s.SmsHeader = request.SmsHeader;
        s.UploadCallRecord = request.UploadCallRecord ?? s.UploadCallRecord;
        s.UploadUnAnsweredCallRecord = request.UploadUnAnsweredCallRecord ?? s.UploadUnAnsweredCallRecord;
        s.CreateActivityRecord = request.CreateActivityRecord ?? s.CreateActivityRecord;
        s.RecordAllCalls = request.RecordAllCalls ?? s.RecordAllCalls;
        s.TranscribeAllCalls = request.TranscribeAllCalls ?? s.TranscribeAllCalls;
        s.ProvideContactScheduleWithContact = request.ProvideContactScheduleWithContact ?? s.ProvideContactScheduleWithContact;
        s.BookmarkLength = request.BookmarkLength ?? s.BookmarkLength;
        s.VoicemailDialTimeoutInSeconds = request.VoicemailDialTimeoutInSeconds ?? s.VoicemailDialTimeoutInSeconds;
        s.VoicemailCallRecordingDurationInSeconds = request.VoicemailCallRecordingDurationInSeconds ?? s.VoicemailCallRecordingDurationInSeconds;
        return Updated(s);
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> DeleteTenantAsync(DeleteTenantRequest request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        settings.IsDeleted = true;
        settings.DeletedDateTime = DateTime.UtcNow;
        return Updated(Modified(settings, context));
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantCrmDetailsAsync(UpdateTenantCrmDetailsRequest request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        var crmType = ParseEnum<CRMType>(request.CrmType, "CRM type");
        settings.CRMInfo ??= new CRMInfoData();
        settings.CRMInfo.RemoteId = request.RemoteId;
        settings.CRMInfo.CRMType = crmType;
        settings.CRMInfo.CRMEnabled = crmType != CRMType.None;
        settings.CRMInfo.InstanceUrl = request.InstanceUrl;
        settings.CRMInfo.IsProduction = request.IsProduction;
        settings.CrmFallbackUserId = request.CrmFallbackUserId;
        return Updated(Modified(settings, context));
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantCountryCodesAsync(UpdateTenantCountryCodesRequest request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        var codes = request.AllowedCountryCodes ?? [];
        Require(codes.All(c => c.Length == 2 && c.All(char.IsAsciiLetter)), "Country codes are two letters, such as GB or US.");
        settings.OutboundCountryCode = codes.Select(c => c.ToUpperInvariant()).Distinct().ToList();
        return Updated(Modified(settings, context));
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantVoicemailAsync(UpdateTenantVoicemailCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        var audio = request.AudioFile ?? [];
        string fileName = request.DataFileName ?? Header(context, UpdateTenantVoicemailCommand.VoicemailAudioHeader);
        string error = VoicemailMediaConstraints.GetBytePayloadErrorMessage(fileName, audio.Length);
        Require(error == null, error);
        if (audio.Length > 0 || !string.IsNullOrWhiteSpace(request.AudioMessage))
        {
            AddVoicemail(settings, audio, fileName, request.AudioMessage);
        }
        settings.EnableVoicemail = request.EnableVoicemail;
        return Updated(Modified(settings, context));
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantCallSettingsAsync(UpdateTenantCallSettingsRequest request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        var target = settings.TenantCallSettings;
        target.CallReconnectMessage = request.CallReconnectMessage ?? target.CallReconnectMessage;
        target.AgentNotAvailableMessage = request.AgentNotAvailableMessage ?? target.AgentNotAvailableMessage;
        target.TeamAgentsNotAvailableMessage = request.TeamAgentsNotAvailableMessage ?? target.TeamAgentsNotAvailableMessage;
        target.CallNonAnswerTimeOutInSeconds = request.CallNonAnswerTimeOutInSeconds ?? target.CallNonAnswerTimeOutInSeconds;
        target.IsCallDispositionNotMandatory = request.IsCallDispositionNotMandatory ?? target.IsCallDispositionNotMandatory;
        target.IsWebCallDisabled = request.IsWebCallDisabled ?? target.IsWebCallDisabled;
        target.LocalTimeZoneId = request.LocalTimeZoneId ?? target.LocalTimeZoneId;
        target.MaxAllowedBookmarks = request.MaxAllowedBookmarks ?? target.MaxAllowedBookmarks;
        target.CapturedExternalDivertCall = request.CapturedExternalDivertCall ?? target.CapturedExternalDivertCall;
        target.DontRetryBusyTeamMembers = request.DontRetryBusyTeamMembers ?? target.DontRetryBusyTeamMembers;
        target.MaxConferenceMembers = request.MaxConferenceMembers ?? target.MaxConferenceMembers;
        target.CapturedExternalForwardCall = request.CapturedExternalForwardCall ?? target.CapturedExternalForwardCall;
        target.GdprDefaultValue = request.GdprDefaultValue ?? target.GdprDefaultValue;
        target.IsGdprDisabled = request.IsGdprDisabled ?? target.IsGdprDisabled;
        target.CallRecordDisableForUnknownContact = request.CallRecordDisableForUnknownContact ?? target.CallRecordDisableForUnknownContact;
        target.ObjectCallRecordDisableFieldName = request.ObjectCallRecordDisableFieldName ?? target.ObjectCallRecordDisableFieldName;
        target.BlockedNumbers = request.BlockedNumbers?.ToArray() ?? target.BlockedNumbers;
        target.ScreenPopInNewTab = request.ScreenPopInNewTab ?? target.ScreenPopInNewTab;
        target.SearchAndScreenPopInNewTab = request.SearchAndScreenPopInNewTab ?? target.SearchAndScreenPopInNewTab;
        target.AgentToAgentSalesforceSyncMode = request.AgentToAgentSalesforceSyncMode ?? target.AgentToAgentSalesforceSyncMode;
        target.AgentToAgentTranscriptionEnabled = request.AgentToAgentTranscriptionEnabled ?? target.AgentToAgentTranscriptionEnabled;
        target.AgentToAgentSkipCalleeProcessing = request.AgentToAgentSkipCalleeProcessing ?? target.AgentToAgentSkipCalleeProcessing;
        target.MemberCanHaveMultipleTeams = request.MemberCanHaveMultipleTeams ?? target.MemberCanHaveMultipleTeams;
        target.PauseRecordingAndTranscriptForCallsOnHold = request.PauseRecordingAndTranscriptForCallsOnHold ?? target.PauseRecordingAndTranscriptForCallsOnHold;
        target.CrmCallResultSource = request.CrmCallResultSource ?? target.CrmCallResultSource;
        return Updated(Modified(settings, context));
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateCallWaitingSettingsAsync(UpdateCallWaitingSettingsCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        var call = settings.TenantCallSettings;
        call.CallWaitingTimeOutInSeconds = request.TimeOutInSeconds > 0 ? request.TimeOutInSeconds : call.CallWaitingTimeOutInSeconds;
        call.CallWaitingMessage = request.Message;
        if (StoreAudio(settings.TenantCode, request.AudioFile, request.AudioFileName) is { } audio)
        {
            (call.CallWaitingMessageAudioUrl, call.CallWaitingMessageAudioFileName) = audio;
        }
        if (StoreAudio(settings.TenantCode, request.MusicFile, request.MusicFileName) is { } music)
        {
            (call.CallWaitingMusicUrl, call.CallWaitingMusicFileName) = music;
        }
        return Updated(Modified(settings, context));
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateCallHoldSettingsAsync(UpdateCallHoldSettingsCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        var call = settings.TenantCallSettings;
        call.CallHoldMessage = request.Message;
        if (StoreAudio(settings.TenantCode, request.AudioFile, request.AudioFileName) is { } audio)
        {
            (call.CallHoldMusicUri, call.CallHoldMusicFileName) = audio;
        }
        return Updated(Modified(settings, context));
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateAutoAttendantSettingsAsync(UpdateAutoAttendantSettingsCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        var call = settings.TenantCallSettings;
        call.AutoAttendantWelcomeMessage = request.WelcomeMessage;
        call.AutoAttendantMenuMessage = request.MenuMessage;
        call.RCAutoAttendantWelcomeMessage = request.RcWelcomeMessage;
        if (StoreAudio(settings.TenantCode, request.WelcomeAudioFile, request.WelcomeAudioFileName) is { } welcome)
        {
            (call.AutoAttendantWelcomeAudioUrl, call.AutoAttendantWelcomeAudioFileName) = welcome;
        }
        if (StoreAudio(settings.TenantCode, request.MenuAudioFile, request.MenuAudioFileName) is { } menu)
        {
            (call.AutoAttendantMenuAudioUrl, call.AutoAttendantMenuAudioFileName) = menu;
        }
        return Updated(Modified(settings, context));
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateOutOfHoursSettingsAsync(UpdateOutOfHoursSettingsCommand request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        var call = settings.TenantCallSettings;
        call.OutOfHoursMessage = request.Message;
        if (StoreAudio(settings.TenantCode, request.AudioFile, request.AudioFileName) is { } audio)
        {
            (call.OutOfHoursAudioUrl, call.OutOfHoursAudioFileName) = audio;
        }
        return Updated(Modified(settings, context));
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantVoipDetailsAsync(UpdateTenantVoipDetailsRequest request, CallContext context = default) => Run(() =>
    {
        var tenant = FindTenant(request.TenantCode);
        Require(!string.IsNullOrWhiteSpace(request.VoipProvider), "A VOIP provider is required.");
        tenant.VoipInfo = new VOIPInfoData
        {
            Provider = request.VoipProvider,
            AppSid = request.AppSid,
            RegionId = request.RegionId,
            AuthToken = request.AuthToken,
            AccountSid = request.AccountSid,
        };
        tenant.Settings.PbxDetails ??= new PbxDetailsData();
        tenant.Settings.PbxDetails.Enabled = request.SupportRocketPbx;
        return Updated(Modified(tenant.Settings, context));
    });

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantLicensesAsync(UpdateTenantLicensesRequest request, CallContext context = default) => Run(() =>
    {
        var tenant = FindTenant(request.TenantCode);
        Require((request.LicensePurchased ?? []).All(l => Enum.TryParse<LicenseType>(l.Type, true, out _) && l.Count >= 0),
            $"Licence types are {string.Join(", ", Enum.GetNames<LicenseType>())}, with counts of zero or more.");
        SetProductLicenses(tenant, request.ProductEnabledFeatures, request.ProductPurchased);
        tenant.License.Purchased = request.LicensePurchased ?? [];
        return Updated(Modified(tenant.Settings, context));
    });

    public Task<UamGenericResponse<ProductLicenseInfoData>> GetTenantProductLicensesAsync(GetTenantProductLicensesRequest request, CallContext context = default) =>
        Run(() => ProductLicenses(FindTenant(request.TenantCode)));

    public Task<UamGenericResponse<TenantCapabilitiesData>> GetTenantCapabilitiesAsync(GetTenantCapabilitiesRequest request, CallContext context = default) => Run(() =>
    {
        var tenant = FindTenant(request.TenantCode);
        var pbx = tenant.Settings.PbxDetails;
        return new TenantCapabilitiesData
        {
            TenantCode = tenant.Settings.TenantCode,
            Name = tenant.Name,
            ProductLicenses = new TenantProductCapabilitiesData
            {
                // A feature is usable when it is enabled, the platform offers it, and, where it is
                // counted by seats, at least one seat was purchased.
                EnabledFeatures = ProductLicenses(tenant).Seats
                    .Where(s => s.Enabled && Catalog.Value.Features.First(f => f.Code == s.Code).PlatformAvailable && (!s.CountLicensed || s.Purchased > 0))
                    .Select(s => s.Code).ToList(),
            },
            PbxDetails = pbx == null ? null : new TenantPbxCapabilitiesData { PbxTenantId = pbx.PbxTenantId, Enabled = pbx.Enabled, IsSynced = pbx.IsSynced },
        };
    });

    public Task<UamGenericResponse<ProductLicenseInfoData>> UpdateTenantProductLicensesAsync(UpdateTenantProductLicensesRequest request, CallContext context = default) => Run(() =>
    {
        var tenant = FindTenant(request.TenantCode);
        SetProductLicenses(tenant, request.EnabledFeatures ?? [], request.Purchased ?? []);
        Modified(tenant.Settings, context);
        return ProductLicenses(tenant);
    });

    public Task<UamGenericResponse<FeatureCatalogData>> GetFeatureCatalogAsync(GetFeatureCatalogRequest request, CallContext context = default) =>
        Run(() => Catalog.Value);

    public Task<UamGenericResponse<UpdateTenantResponse>> UpdateTenantAiSettingsAsync(UpdateTenantAiSettingsRequest request, CallContext context = default) => Run(() =>
    {
        var settings = FindTenant(request.TenantCode).Settings;
        Require(request.MinCharLimit is null or >= 0, "The minimum character limit cannot be negative.");
        var ai = settings.AiSettings ??= new AiSettingsData();
        ai.UserInstruction = request.UserInstruction;
        ai.SystemInstruction = request.SystemInstruction;
        ai.SummaryInstruction = request.SummaryInstruction;
        ai.CoachingTipsInstruction = request.CoachingTipsInstruction;
        ai.LeadingTopicInstruction = request.LeadingTopicInstruction;
        ai.MinCharLimit = request.MinCharLimit ?? ai.MinCharLimit;
        ai.Provider = request.Provider ?? ai.Provider;
        return Updated(Modified(settings, context));
    });

    private TenantState NewTenant(string tenantCode, CallContext context)
    {
        Require(!string.IsNullOrWhiteSpace(tenantCode), "A tenant code is required.");
        if (State.Tenants.ContainsKey(tenantCode.Trim()))
        {
            throw new FaultException(Error(ErrorCodes.AlreadyExists, "Tenant exists", $"The tenant code '{tenantCode}' is taken."));
        }
        var tenant = new TenantState
        {
            Settings = new TenantSettingData
            {
                TenantCode = tenantCode.Trim(),
                TenantCallSettings = new TenantCallSettingsData(),
                Voicemails = [],
                BusinessHours = [],
                UserStatuses = [],
                CreatedDate = DateTime.UtcNow,
                CreatedBy = CallerId(context),
            },
        };
        State.Tenants[tenant.Settings.TenantCode] = tenant;
        return tenant;
    }

    private List<TenantState> Filter(string searchTerm, string tenantCode, string name, bool? isDeleted, DateTime? createdFrom, DateTime? createdTo, string sortBy, string sortDirection)
    {
        var found = State.Tenants.Values
            .Where(t => isDeleted == null || (t.Settings.IsDeleted == true) == isDeleted)
            .Where(t => string.IsNullOrEmpty(searchTerm) || t.Settings.TenantCode.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) || t.Name.Contains(searchTerm, StringComparison.OrdinalIgnoreCase))
            .Where(t => string.IsNullOrEmpty(tenantCode) || string.Equals(t.Settings.TenantCode, tenantCode, StringComparison.OrdinalIgnoreCase))
            .Where(t => string.IsNullOrEmpty(name) || t.Name.Contains(name, StringComparison.OrdinalIgnoreCase))
            .Where(t => createdFrom == null || t.Settings.CreatedDate >= createdFrom)
            .Where(t => createdTo == null || t.Settings.CreatedDate <= createdTo);
        Func<TenantState, object> key = sortBy?.ToLowerInvariant() switch
        {
            "name" => t => t.Name,
            "createddate" => t => t.Settings.CreatedDate,
            _ => t => t.Settings.TenantCode,
        };
        return (string.Equals(sortDirection, "desc", StringComparison.OrdinalIgnoreCase) ? found.OrderByDescending(key) : found.OrderBy(key)).ToList();
    }

    /// <summary>A page of the list; a size of -1 takes all from the offset.</summary>
    private static List<TenantState> PageOf(List<TenantState> found, int offset, int size) =>
        found.Skip(offset).Take(size == -1 ? found.Count : size).ToList();

    private static Pagination Page(int count, int offset, int limit) => new() { Count = count, Offset = offset, Limit = limit };

    private static GetTenantPhoneNumbersData Usage(IEnumerable<TenantPhoneNumberData> numbers, int count) => new()
    {
        PhoneNumbers = numbers.Select(n => new PhoneNumberUsageData
        {
            Id = n.Id,
            PhoneNumber = n.PhoneNumber,
            AllocationType = n.AllocationType,
            IsSelected = n.IsUsed,
            UsedByType = $"{n.UsedByType}",
            UsedById = n.UsedById ?? string.Empty,
            PhoneType = n.PhoneType,
        }).ToArray(),
        Count = count,
    };

    private static TenantSettingData Modified(TenantSettingData settings, CallContext context)
    {
        settings.ModifiedDate = DateTime.UtcNow;
        settings.ModifiedBy = CallerId(context);
        return settings;
    }

    private static UpdateTenantResponse Updated(TenantSettingData settings) => new() { TenantCode = settings.TenantCode, Status = true };

    private static VoicemailData FindVoicemail(TenantSettingData settings, string voicemailId) =>
        settings.Voicemails.FirstOrDefault(v => v.Id == voicemailId) ?? throw new FaultException(NotFound("Voicemail", voicemailId));

    private static void ActivateVoicemail(TenantSettingData settings, string voicemailId)
    {
        var active = FindVoicemail(settings, voicemailId);
        settings.Voicemails.ForEach(v => v.IsActive = v == active);
    }

    private VoicemailData AddVoicemail(TenantSettingData settings, byte[] audio, string fileName, string message)
    {
        var voicemail = new VoicemailData
        {
            AudioUrl = audio.Length > 0 ? StoreMedia(settings.TenantCode, fileName, audio) : string.Empty,
            PlaybackMode = audio.Length > 0 ? MediaPlaybackMode.Audio : MediaPlaybackMode.TextToSpeech,
            Message = message,
        };
        settings.Voicemails.Add(voicemail);
        ActivateVoicemail(settings, voicemail.Id);
        return voicemail;
    }

    private static void SetProductLicenses(TenantState tenant, List<string> enabledFeatures, List<LicenseCountData> purchased)
    {
        var codes = Catalog.Value.Features.Select(f => f.Code).ToHashSet();
        var unknown = (enabledFeatures ?? []).Concat((purchased ?? []).Select(p => p.Type)).Where(c => !codes.Contains(c)).ToList();
        Require(unknown.Count == 0, $"Unknown feature codes: {string.Join(", ", unknown)}.");
        Require((purchased ?? []).All(p => p.Count >= 0), "Purchased counts cannot be negative.");
        tenant.ProductLicenses.EnabledFeatures = enabledFeatures ?? tenant.ProductLicenses.EnabledFeatures;
        tenant.ProductLicenses.Purchased = purchased ?? tenant.ProductLicenses.Purchased;
    }

    /// <summary>The tenant's product licences with a seat line per catalog feature: purchased, used by its users, remaining.</summary>
    private ProductLicenseInfoData ProductLicenses(TenantState tenant)
    {
        var users = State.Users.Values.Where(u => u.TenantCode == tenant.Settings.TenantCode).ToList();
        return new ProductLicenseInfoData
        {
            EnabledFeatures = tenant.ProductLicenses.EnabledFeatures,
            Purchased = tenant.ProductLicenses.Purchased,
            Seats = Catalog.Value.Features.Select(feature =>
            {
                int? bought = feature.CountLicensed ? tenant.ProductLicenses.Purchased.Where(p => p.Type == feature.Code).Sum(p => p.Count) : null;
                int used = users.Count(u => u.Features.Contains(feature.Code));
                return new ProductSeatStatusData
                {
                    Code = feature.Code,
                    DisplayName = feature.DisplayName,
                    Enabled = tenant.ProductLicenses.EnabledFeatures.Contains(feature.Code),
                    CountLicensed = feature.CountLicensed,
                    Purchased = bought,
                    Used = used,
                    Remaining = bought - used,
                    Provisioner = feature.Provisioner,
                    Label = feature.Label,
                    Description = feature.Description,
                };
            }).ToList(),
        };
    }
}
