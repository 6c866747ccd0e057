// Part of the stand-in for the UAM gRPC server (see Program.cs): the users.
using System.Security.Cryptography;
using System.Text;
using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;
using CYVITIX.Uam.Contract.Services;
using CYVITIX.Uam.Contract.Validation;
using ProtoBuf.Grpc;
using TinyCsvParser;

namespace UamServer;

public class UamService(UamState state, ILogger<UamService> logger) : ServiceBase(state, logger), IUamService
{
    private static readonly TimeSpan OtpLifetime = TimeSpan.FromMinutes(10);

    public Task<UamGenericResponse<UserData>> GetUserAsync(GetUserRequest request, CallContext context = default) =>
        Run(() => FindUser(request.UserId, CallerTenant(context)));

    public Task<UamGenericResponse<bool>> AllowCorsUrlAsync(AllowCorsRequest request, CallContext context = default) => Run(() =>
    {
        var user = Caller(context);
        user.AllowedCorsUrls = request.Urls ?? [];
        Touch(user);
        return true;
    });

    public Task<UamGenericResponse<UserData>> GetUserByRemoteIdAsync(GetUserByRemoteIdRequest request, CallContext context = default) =>
        Run(() => State.Users.Values.FirstOrDefault(u => !string.IsNullOrEmpty(request.RemoteId) && u.AuthInfo.RemoteId == request.RemoteId) ?? throw new FaultException(NotFound("User", request.RemoteId)));

    public Task<UamGenericListResponse<UserData>> GetUsersAsync(GetUsersRequest request, CallContext context = default) =>
        RunList(() => TenantUsers(context), request.PageOffset, request.PageSize);

    public Task<UamGenericListResponse<UserData>> SearchUsersAsync(SearchUsersRequest request, CallContext context = default) =>
        RunList(() => Search(request, context), request.PageOffset, request.PageSize);

    public Task<UamGenericResponse<UserData>> CreateUserByUserAsync(CreateUserRequest request, CallContext context = default) => Run(() =>
    {
        var user = NewUser(CallerTenant(context), request.FirstName, request.LastName, request.Email);
        user.AuthInfo = new AuthInfoData { Provider = request.Provider, RemoteId = request.ProviderUserId };
        return user;
    });

    public Task<UamGenericResponse<CreateUserResult>> CreateUserByAdminAsync(CreateUserByAdminCommand request, CallContext context = default) => Run(() =>
    {
        var result = new CreateUserResult();
        foreach (var row in request.Users ?? [])
        {
            try
            {
                var user = NewUser(CallerTenant(context), row.FirstName, row.LastName, row.Email);
                ApplyBasic(user, row);
                result.CreatedUsers.Add(user);
            }
            catch (FaultException fault)
            {
                result.Failures.Add($"{row.Email}: {fault.Error.Details}");
            }
        }
        return result;
    });

    public Task<UamGenericResponse<bool>> DeleteUserAsync(DeleteUserRequest request, CallContext context = default) => Run(() =>
    {
        var ids = request.UserIds ?? [];
        Require(ids.Count > 0, "Give at least one user id.");
        ids.ForEach(id => FindUser(id, CallerTenant(context)));
        ids.ForEach(id => State.Users.Remove(id));
        return true;
    });

    public Task<UamGenericListResponse<UserData>> UpdateUserInfoAsync(UpdateUserRequest request, CallContext context = default) => RunList(() =>
    {
        var changed = new List<UserData>();
        foreach (var row in request.UserManagementInfos ?? [])
        {
            var user = State.Users.Values.FirstOrDefault(u => u.TenantCode == CallerTenant(context) && string.Equals(u.Email, row.Email, StringComparison.OrdinalIgnoreCase))
                ?? throw new FaultException(NotFound("User", row.Email));
            user.FirstName = row.FirstName ?? user.FirstName;
            user.LastName = row.LastName ?? user.LastName;
            ApplyBasic(user, row);
            changed.Add(Touch(user));
        }
        return changed;
    });

    public Task<UamGenericResponse<UserData>> UpdateUserSettingsAsync(UpdateUserSettingsRequest request, CallContext context = default) => Run(() =>
    {
        var user = Caller(context);
        var preferences = user.Preferences;
        user.DisplayName = request.DisplayName ?? user.DisplayName;
        preferences.AutoScheduleMissedCalls = request.AutoScheduleMissedCalls ?? preferences.AutoScheduleMissedCalls;
        preferences.CallReminderInMinutes = request.CallReminderInMinutes ?? preferences.CallReminderInMinutes;
        preferences.TranscribeLanguage = request.TranscribeLanguage ?? preferences.TranscribeLanguage;
        preferences.EnableVoicemail = request.EnableVoicemail ?? preferences.EnableVoicemail;
        preferences.SendVoicemailEmail = request.SendVoicemailEmail ?? preferences.SendVoicemailEmail;
        preferences.TranslationEnabled = request.TranslationEnabled ?? preferences.TranslationEnabled;
        preferences.TranslationTargetLanguage = request.TranslationTargetLanguage ?? preferences.TranslationTargetLanguage;
        if (request.EnableCallDiverting)
        {
            string number = string.IsNullOrWhiteSpace(request.CallDivertingNumber) ? preferences.CallDivertingNumber?.Number : request.CallDivertingNumber.Trim();
            Require(!string.IsNullOrEmpty(number), "Call diverting needs a number.");
            if (preferences.CallDivertingNumber?.Number != number || preferences.CallDivertingNumber.IsActive != true)
            {
                // A new or not yet verified number is active only once the one-time password sent to it comes back.
                preferences.CallDivertingNumber = new DivertingNumberData { Id = $"{Guid.NewGuid()}", Number = number, IsActive = false };
                string code = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
                State.DivertingOtps[user.Id] = new OneTimePasswordData { Code = code, GenarationTime = DateTime.UtcNow };
                Send($"SMS to {number}: your call diverting code is {code}");
            }
        }
        preferences.EnableCallDiverting = request.EnableCallDiverting;
        return Touch(user);
    });

    public Task<UamGenericResponse<UserData>> UpdateUserAvailability(UpdateAvailabilityStatusRequest request, CallContext context = default) => Run(() =>
    {
        var user = string.IsNullOrEmpty(request.UserId) ? Caller(context) : FindUser(request.UserId, CallerTenant(context));
        var status = user.UserStatus;
        if (!string.IsNullOrEmpty(status.ConnectedCallId) && string.IsNullOrEmpty(request.ConnectedCallId))
        {
            status.LastCallId = status.ConnectedCallId;
            status.LastCallEndedAt = DateTime.UtcNow;
        }
        status.Available = request.Available;
        status.UserStatusId = request.UserStatusId;
        status.AwayFromDesk = request.AwayFromDesk;
        status.ConnectedCallId = request.ConnectedCallId;
        return Touch(user);
    });

    public Task<UamGenericResponse<bool>> VerifyDivertingOtp(DivertingOtpVerifyRequest request, CallContext context = default) => Run(() =>
    {
        var user = Caller(context);
        Require(State.DivertingOtps.TryGetValue(user.Id, out var otp) && DateTime.UtcNow - otp.GenarationTime < OtpLifetime,
            "No call diverting code is pending for this user.");
        if (otp.Code != request.OneTimePassword?.Trim())
        {
            return false;
        }
        State.DivertingOtps.Remove(user.Id);
        user.Preferences.CallDivertingNumber.IsActive = true;
        Touch(user);
        return true;
    });

    public Task<UamGenericListResponse<UserData>> UpdateUserLicenseType(SetUserLicenseTypeRequest request, CallContext context = default) => RunList(() =>
    {
        var assignments = request.UserLicenseInfo ?? [];
        var users = assignments.Select(a => FindUser(a.UserId, CallerTenant(context))).ToList();
        for (int i = 0; i < users.Count; i++)
        {
            users[i].LicenseType = assignments[i].LicenseType;
            Touch(users[i]);
        }
        return users;
    });

    public Task<UamGenericResponse<UserData>> UpdateVoicemailSettings(UpdateVoicemailSettingsRequest request, CallContext context = default) => Run(() =>
    {
        var user = FindUser(request.UserId, CallerTenant(context));
        user.Preferences.EnableVoicemail = request.EnableVoicemail;
        user.Preferences.SendVoicemailEmail = request.SendVoicemailEmail;
        return Touch(user);
    });

    public Task<UamGenericResponse<UserData>> DeleteVoicemail(DeleteVoicemailRequest request, CallContext context = default) => Run(() =>
    {
        var user = FindUser(request.UserId, CallerTenant(context));
        var voicemail = FindVoicemail(user, request.VoicemailId);
        Require(voicemail.IsActive != true, "The active voicemail cannot be deleted.");
        user.Voicemails.Remove(voicemail);
        State.Media.Remove(voicemail.AudioUrl);
        return Touch(user);
    });

    public Task<UamGenericResponse<UserData>> SetActivePhoneNumber(SetActivePhoneNumberRequest request, CallContext context = default) => Run(() =>
    {
        var user = FindUser(request.UserId, CallerTenant(context));
        var numbers = request.IsTenant
            ? FindTenant(user.TenantCode).PhoneNumbers.Select(n => n.Id)
            : user.PhoneNumbers.Select(n => n.Id);
        if (!numbers.Contains(request.PhoneNumberId))
        {
            throw new FaultException(NotFound("Phone number", request.PhoneNumberId));
        }
        if (!string.IsNullOrEmpty(request.VoicemailId))
        {
            Activate(user, request.VoicemailId);
        }
        user.ActivePhoneNumberId = request.PhoneNumberId;
        return Touch(user);
    });

    public Task<UamGenericResponse<UserData>> SetActiveVoicemail(SetActiveVoicemailRequest request, CallContext context = default) => Run(() =>
    {
        var user = FindUser(request.UserId, CallerTenant(context));
        Activate(user, request.VoicemailId);
        return Touch(user);
    });

    public Task<UamGenericResponse<UserData>> SetOutgoingCallerIdPreference(SetOutgoingCallerIdRequest request, CallContext context = default) => Run(() =>
    {
        var user = FindUser(request.UserId, CallerTenant(context));
        user.Preferences.OutgoingCallerIdPreference = request.CallerIdType;
        user.Preferences.OutgoingCallerIdPhoneNumberId = request.PhoneNumberId;
        return Touch(user);
    });

    public Task<UamGenericResponse<UserData>> UpdateWrapupTimer(UpdateWrapupTimerRequest request, CallContext context = default) => Run(() =>
    {
        var user = FindUser(request.UserId, CallerTenant(context));
        Require(!request.IsEnabled || request.CurrentDurationMinutes >= 1, "The wrap-up duration is at least one minute.");
        user.Preferences.WrapupTimer = new WrapupTimerData { IsEnabled = request.IsEnabled, CurrentDurationMinutes = request.CurrentDurationMinutes };
        return Touch(user);
    });

    public Task<UamGenericResponse<UserData>> UploadVoicemail(UploadVoicemailRequest request, CallContext context = default) => Run(() =>
    {
        var user = FindUser(request.UserId, CallerTenant(context));
        var data = request.Data ?? [];
        string error = VoicemailMediaConstraints.GetBytePayloadErrorMessage(request.DataFileName, data.Length);
        Require(error == null, error);
        Require(data.Length > 0 || !string.IsNullOrWhiteSpace(request.AudioMessage), "Give an audio file or a message to read.");
        var voicemail = new VoicemailData
        {
            AudioUrl = data.Length > 0 ? StoreMedia(user.Id, request.DataFileName, data) : string.Empty,
            PlaybackMode = data.Length > 0 ? MediaPlaybackMode.Audio : MediaPlaybackMode.TextToSpeech,
            Message = request.AudioMessage,
            Voice = request.Voice,
            Accent = request.Accent,
        };
        user.Voicemails.Add(voicemail);
        Activate(user, voicemail.Id);
        user.Preferences.EnableVoicemail = request.EnableVoicemail ?? user.Preferences.EnableVoicemail;
        user.Preferences.SendVoicemailEmail = request.SendVoicemailEmail ?? user.Preferences.SendVoicemailEmail;
        return Touch(user);
    });

    public Task<UamGenericResponse<LicenseData>> UpdateRolePrmission(UpdateRolePermissionRequest request, CallContext context = default) => Run(() =>
    {
        var type = ParseEnum<LicenseType>(request.LicenseType, "License type");
        var license = FindTenant(CallerTenant(context)).Licenses.FirstOrDefault(l => l.Type == type)
            ?? throw new FaultException(NotFound("License", request.LicenseType));
        license.Permissions = request.PermissionRequests ?? [];
        return license;
    });

    public Task<UamGenericResponse<UserCallStatusData>> GetUserLastCallWrapUpStatus(UserLastCallWrapUpStatusRequest request, CallContext context = default) => Run(() =>
    {
        var user = FindUser(request.UserId, CallerTenant(context));
        var timer = user.Preferences.WrapupTimer;
        DateTime? endsAt = timer.IsEnabled ? user.UserStatus.LastCallEndedAt?.AddMinutes(timer.CurrentDurationMinutes) : null;
        return new UserCallStatusData
        {
            UserId = user.Id,
            LastCallId = user.UserStatus.LastCallId,
            LastCallEndedAt = user.UserStatus.LastCallEndedAt,
            WrapUpEndsAt = endsAt,
            IsInWrapUp = endsAt > DateTime.UtcNow,
        };
    });

    public Task<UamGenericListResponse<TimezoneData>> GetAvailableTimezones(GetAvailableTimezoneRequest request, CallContext context = default) =>
        RunList(() => TimeZoneInfo.GetSystemTimeZones().Select(zone => new TimezoneData
        {
            Id = zone.Id,
            DisplayName = zone.DisplayName,
            UtcOffset = (zone.BaseUtcOffset < TimeSpan.Zero ? "-" : "+") + zone.BaseUtcOffset.ToString(@"hh\:mm"),
        }));

    public Task<UamGenericResponse<V2UserData>> CreateUserV2Async(CreateUserV2Request request, CallContext context = default) => Run(() =>
    {
        var user = NewUser(CallerTenant(context), request.FirstName, request.LastName, request.Email);
        try
        {
            ApplyV2(user, request.Username, request.LicenseType, request.RoleType, request.PhoneNumbers, request.Features, request.ExtensionCode);
            var preferences = user.Preferences;
            preferences.TranscribeLanguage = request.TranscribeLanguage;
            preferences.SendVoicemailEmail = request.SendVoicemailEmail;
            preferences.EnableVoicemail = request.EnableVoicemail;
            preferences.EnablePartyBriefing = request.EnablePartyBriefing;
            preferences.TranslationEnabled = request.TranslationEnabled;
            preferences.TranslationTargetLanguage = request.TranslationTargetLanguage;
            preferences.RecordAndTranscribeCalls = request.RecordAndTranscribeCalls;
            preferences.TranscriptionProcessor = request.TranscriptionProcessor;
            preferences.CallRecordLegEnable = request.CallRecordLegEnable;
            preferences.PostCallTranscriptionProcessor = request.PostCallTranscriptionProcessor;
        }
        catch (FaultException)
        {
            State.Users.Remove(user.Id);
            throw;
        }
        return ToV2(user);
    });

    public Task<UamGenericResponse<CreateUserV2BatchResult>> CreateUserV2BatchAsync(CreateUserV2BatchRequest request, CallContext context = default) => Run(() =>
    {
        var parser = new CsvParser<UserBasicData>(new CsvOptions(',', '"', '"', Encoding.UTF8, true), new UserMapping());
        var result = new CreateUserV2BatchResult();
        foreach (var row in parser.ReadFromString(Encoding.UTF8.GetString(request.CsvData ?? [])))
        {
            var entry = new CreateUserV2BatchFailedRow
            {
                RowNumber = row.RowIndex + 1,
                Name = row.IsSuccess ? $"{row.Result.FirstName} {row.Result.LastName}".Trim() : string.Join(' ', row.RowValues.Take(2)).Trim(),
                Email = row.IsSuccess ? row.Result.Email : row.RowValues.ElementAtOrDefault(2) ?? string.Empty,
            };
            if (!row.IsSuccess)
            {
                entry.Reason = row.Error;
                result.FailedRows.Add(entry);
            }
            else if (State.Users.Values.Any(u => string.Equals(u.Email, entry.Email, StringComparison.OrdinalIgnoreCase)))
            {
                entry.Reason = "A user with this e-mail already exists.";
                result.IgnoredRows.Add(entry);
            }
            else
            {
                try
                {
                    ApplyBasic(NewUser(CallerTenant(context), row.Result.FirstName, row.Result.LastName, row.Result.Email), row.Result);
                    result.CreatedCount++;
                }
                catch (FaultException fault)
                {
                    entry.Reason = fault.Error.Details;
                    result.FailedRows.Add(entry);
                }
            }
        }
        return result;
    });

    public Task<UamGenericResponse<V2UserData>> UpdateUserV2Async(UpdateUserV2Request request, CallContext context = default) => Run(() =>
    {
        var user = FindUser(request.UserId, CallerTenant(context));
        if (request.Email != null && !string.Equals(request.Email, user.Email, StringComparison.OrdinalIgnoreCase))
        {
            RequireNewEmail(request.Email);
            user.Email = request.Email;
        }
        user.FirstName = request.FirstName ?? user.FirstName;
        user.LastName = request.LastName ?? user.LastName;
        ApplyV2(user, request.Username, request.LicenseType, request.RoleType, request.PhoneNumbers, request.Features, request.ExtensionCode);
        var preferences = user.Preferences;
        preferences.TranscribeLanguage = request.TranscribeLanguage ?? preferences.TranscribeLanguage;
        preferences.SendVoicemailEmail = request.SendVoicemailEmail ?? preferences.SendVoicemailEmail;
        preferences.EnableVoicemail = request.EnableVoicemail ?? preferences.EnableVoicemail;
        preferences.EnablePartyBriefing = request.EnablePartyBriefing ?? preferences.EnablePartyBriefing;
        preferences.TranslationEnabled = request.TranslationEnabled ?? preferences.TranslationEnabled;
        preferences.TranslationTargetLanguage = request.TranslationTargetLanguage ?? preferences.TranslationTargetLanguage;
        preferences.RecordAndTranscribeCalls = request.RecordAndTranscribeCalls ?? preferences.RecordAndTranscribeCalls;
        preferences.TranscriptionProcessor = request.TranscriptionProcessor ?? preferences.TranscriptionProcessor;
        preferences.CallRecordLegEnable = request.CallRecordLegEnable ?? preferences.CallRecordLegEnable;
        preferences.PostCallTranscriptionProcessor = request.PostCallTranscriptionProcessor ?? preferences.PostCallTranscriptionProcessor;
        return ToV2(Touch(user));
    });

    public Task<UamGenericResponse<bool>> RegisterPushTokenAsync(RegisterPushTokenRequest request, CallContext context = default) => Run(() =>
    {
        var user = Caller(context);
        Require(!string.IsNullOrWhiteSpace(request.PushToken), "A push token is required.");
        user.Preferences.PushTokens[$"{request.DeviceId}"] = request.PushToken;
        Send($"Push registration for {user.Email}, device {request.DeviceId}: {request.PushToken}");
        Touch(user);
        return true;
    });

    public Task<UamGenericResponse<V2UserData>> UpdateUserProfileSettingsAsync(UpdateUserProfileSettingsRequest request, CallContext context = default) => Run(() =>
    {
        var user = Caller(context);
        var preferences = user.Preferences;
        preferences.RecordAndTranscribeCalls = request.RecordAndTranscribeCalls ?? preferences.RecordAndTranscribeCalls;
        preferences.SkipShortCallsInSecond = request.SkipShortCallsInSecond ?? preferences.SkipShortCallsInSecond;
        preferences.PushNotificationsEnabled = request.PushNotificationsEnabled ?? preferences.PushNotificationsEnabled;
        preferences.SendSmsToContact = request.SendSmsToContact ?? preferences.SendSmsToContact;
        preferences.CallRecordLegEnable = request.CallRecordLegEnable ?? preferences.CallRecordLegEnable;
        return ToV2(Touch(user));
    });

    public Task<UamGenericResponse<V2UserData>> GetUserV2Async(GetUserRequest request, CallContext context = default) =>
        Run(() => ToV2(FindUser(request.UserId, CallerTenant(context))));

    public Task<UamGenericListResponse<V2UserData>> GetUsersV2Async(GetUsersRequest request, CallContext context = default) =>
        RunList(() => TenantUsers(context).Select(ToV2), request.PageOffset, request.PageSize);

    public Task<UamGenericListResponse<V2UserData>> SearchUsersV2Async(SearchUsersRequest request, CallContext context = default) =>
        RunList(() => Search(request, context).Select(ToV2), request.PageOffset, request.PageSize);

    public Task<UamGenericListResponse<UserPermissionData>> GetUserPermissionsAsync(GetUserPermissionsRequest request, CallContext context = default) => RunList(() =>
    {
        var user = Caller(context);
        var license = State.Tenants.TryGetValue(user.TenantCode, out var tenant) ? tenant.Licenses.FirstOrDefault(l => l.Type == user.LicenseType) : null;
        return license?.Permissions ?? [];
    });

    private IEnumerable<UserData> TenantUsers(CallContext context) =>
        State.Users.Values.Where(u => u.TenantCode == CallerTenant(context)).OrderBy(u => u.Created);

    private IEnumerable<UserData> Search(SearchUsersRequest request, CallContext context)
    {
        string query = request.Query?.Trim() ?? string.Empty;
        var found = TenantUsers(context).Where(u => new[] { u.FirstName, u.LastName, u.Email, u.DisplayName, $"{u.FirstName} {u.LastName}" }
            .Any(text => text?.Contains(query, StringComparison.OrdinalIgnoreCase) == true));
        Func<UserData, object> key = request.OrderBy?.ToLowerInvariant() switch
        {
            "firstname" => u => u.FirstName,
            "lastname" => u => u.LastName,
            "email" => u => u.Email,
            _ => u => u.Created,
        };
        return string.Equals(request.Order, "asc", StringComparison.OrdinalIgnoreCase) ? found.OrderBy(key) : found.OrderByDescending(key);
    }

    private void RequireNewEmail(string email)
    {
        Require(!string.IsNullOrWhiteSpace(email) && email.Contains('@'), $"'{email}' is not an e-mail address.");
        if (State.Users.Values.Any(u => string.Equals(u.Email, email.Trim(), StringComparison.OrdinalIgnoreCase)))
        {
            throw new FaultException(Error(CYVITIX.Service.Base.Constants.ErrorCodes.AlreadyExists, "User exists", $"A user with e-mail '{email}' already exists."));
        }
    }

    private UserData NewUser(string tenantCode, string firstName, string lastName, string email)
    {
        Require(!string.IsNullOrWhiteSpace(tenantCode), "The caller has no tenant.");
        Require(!string.IsNullOrWhiteSpace(firstName), "A first name is required.");
        RequireNewEmail(email);
        var user = new UserData
        {
            Id = $"{Guid.NewGuid()}",
            TenantCode = tenantCode,
            FirstName = firstName.Trim(),
            LastName = lastName?.Trim() ?? string.Empty,
            Email = email.Trim(),
            LicenseType = LicenseType.Basic,
            Role = RoleType.User,
            Created = DateTime.UtcNow,
        };
        State.Users[user.Id] = user;
        return Touch(user);
    }

    private static void ApplyBasic(UserData user, UserBasicData row)
    {
        user.LicenseType = row.LicenseType;
        user.Role = row.RoleType;
        var numbers = new[] { ("Phone", row.PhoneNumber), ("Mobile", row.MobileNumber), ("External", row.ExternalNumber) }
            .Where(n => !string.IsNullOrWhiteSpace(n.Item2))
            .Select(n => new PhoneNumberData { Number = n.Item2.Trim(), PhoneType = n.Item1 });
        ReplaceNumbers(user, numbers);
    }

    private static void ReplaceNumbers(UserData user, IEnumerable<PhoneNumberData> numbers)
    {
        user.ActivePhoneNumberId = user.PhoneNumbers.Any(n => n.Id == user.ActivePhoneNumberId) ? null : user.ActivePhoneNumberId;
        user.PhoneNumbers = numbers.ToList();
    }

    private void ApplyV2(UserData user, string username, string licenseType, string roleType, List<string> phoneNumbers, List<string> features, string extensionCode)
    {
        user.Username = username ?? user.Username;
        user.LicenseType = string.IsNullOrEmpty(licenseType) ? user.LicenseType : ParseEnum<LicenseType>(licenseType, "License type");
        user.Role = string.IsNullOrEmpty(roleType) ? user.Role : ParseEnum<RoleType>(roleType, "Role type");
        if (phoneNumbers != null)
        {
            ReplaceNumbers(user, phoneNumbers.Select(n => new PhoneNumberData { Number = n, PhoneType = "Phone" }));
        }
        user.Features = features ?? user.Features;
        user.ExtensionCode = extensionCode ?? user.ExtensionCode;
    }

    private static VoicemailData FindVoicemail(UserData user, string voicemailId) =>
        user.Voicemails.FirstOrDefault(v => v.Id == voicemailId) ?? throw new FaultException(NotFound("Voicemail", voicemailId));

    private static void Activate(UserData user, string voicemailId)
    {
        var active = FindVoicemail(user, voicemailId);
        user.Voicemails.ForEach(v => v.IsActive = v == active);
    }

    private static UserData Touch(UserData user)
    {
        user.LastUpdated = DateTime.UtcNow;
        return user;
    }

    private static V2UserData ToV2(UserData user) => new()
    {
        Id = user.Id,
        FirstName = user.FirstName,
        LastName = user.LastName,
        LicenseType = user.LicenseType,
        Email = user.Email,
        DisplayName = user.DisplayName,
        Username = user.Username,
        Available = user.UserStatus.Available,
        TenantCode = user.TenantCode,
        PhoneNumbers = user.PhoneNumbers,
        Role = user.Role,
        Preferences = user.Preferences,
        UserStatus = user.UserStatus,
        AuthInfo = user.AuthInfo,
        Created = user.Created,
        LastUpdated = user.LastUpdated,
        Features = user.Features,
        ExtensionCode = user.ExtensionCode,
    };
}
