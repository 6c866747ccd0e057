// Part of the stand-in for the UAM gRPC server (see Program.cs): the tenants' phone numbers and the Twilio account's numbers.
using System.Text.RegularExpressions;
using CYVITIX.Service.Datastore.Postgres.Constants;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;
using CYVITIX.Uam.Contract.Services;
using ProtoBuf.Grpc;

namespace UamServer;

/// <summary>
/// Tenants' phone numbers. The Twilio account is outside: it stands in as the numbers per tenant in
/// the "Twilio:Accounts" settings, read once and then changed here as webhooks and transfers would.
/// </summary>
public partial class TenantPhoneNumberService(UamState state, ILogger<TenantPhoneNumberService> logger, IConfiguration configuration)
    : ServiceBase(state, logger), ITenantPhoneNumberService
{
    private const string TwilioPhoneType = "Twilio";

    public Task<UamGenericResponse<TenantPhoneNumberUpdateResponse>> AssignPhoneNumber(AssignPhoneNumberRequest request, CallContext context = default) => Run(() =>
    {
        var number = FindNumber(request.TenantCode, request.PhoneNumberId);
        Require(number.IsUsed != true, $"{number.PhoneNumber} is already in use; release it first.");
        Require(!string.IsNullOrWhiteSpace(request.AssigneeId), "Say who the number is assigned to.");
        if (request.AssigneeType == PhoneNumberUsageType.User)
        {
            FindUser(request.AssigneeId, number.TenantCode).PhoneNumbers.Add(new PhoneNumberData { Id = number.Id, Number = number.PhoneNumber, AllocationType = number.AllocationType, PhoneType = number.PhoneType });
        }
        (number.IsUsed, number.UsedByType, number.UsedById) = (true, request.AssigneeType, request.AssigneeId);
        number.ModifiedDate = DateTime.UtcNow;
        return new TenantPhoneNumberUpdateResponse { IsSuccess = true };
    });

    public Task<UamGenericResponse<TenantPhoneNumberUpdateResponse>> ReleasePhoneNumber(ReleasePhoneNumberRequest request, CallContext context = default) => Run(() =>
    {
        var number = FindTenant(request.TenantCode).PhoneNumbers.FirstOrDefault(n => n.PhoneNumber == Normalize(request.PhoneNumber))
            ?? throw new FaultException(NotFound("Phone number", request.PhoneNumber));
        Release(number);
        return new TenantPhoneNumberUpdateResponse { IsSuccess = true };
    });

    public Task<UamGenericResponse<TenantPhoneNumberBatchResult>> AddTenantPhoneNumbersAsync(AddTenantPhoneNumbersRequestCommand request, CallContext context = default) => Run(() =>
    {
        var tenant = FindTenant(request.TenantCode);
        var result = new TenantPhoneNumberBatchResult { TotalNumbersAttempted = request.PhoneNumbers?.Length ?? 0 };
        foreach (var detail in request.PhoneNumbers ?? [])
        {
            Add(tenant, detail.PhoneNumber, detail.AllocationType, detail.PhoneType, result, context);
        }
        return result;
    });

    public Task<UamGenericResponse<TenantPhoneNumberData>> DeleteTenantPhoneNumberByIdAsync(DeleteTenantPhoneNumberByIdRequestCommand request, CallContext context = default) => Run(() =>
    {
        var number = FindNumber(request.TenantCode, request.PhoneNumberId);
        Require(number.IsUsed != true, $"{number.PhoneNumber} is in use; release it first.");
        FindTenant(request.TenantCode).PhoneNumbers.Remove(number);
        return number;
    });

    public Task<UamGenericListResponse<TenantPhoneNumberData>> GetTenantPhoneNumbersAsync(GetTenantPhoneNumbersRequestCommand request, CallContext context = default) => RunList(() =>
    {
        var found = FindTenant(request.TenantCode).PhoneNumbers
            .Where(n => string.IsNullOrEmpty(request.AllocationType) || string.Equals(n.AllocationType, request.AllocationType, StringComparison.OrdinalIgnoreCase))
            .Where(n => request.IsUsed == null || (n.IsUsed == true) == request.IsUsed)
            .Where(n => string.IsNullOrEmpty(request.PhoneNumber) || n.PhoneNumber == Normalize(request.PhoneNumber))
            .Where(n => string.IsNullOrEmpty(request.SearchTerm) || n.PhoneNumber.Contains(request.SearchTerm.Trim()) || n.PhoneType.Contains(request.SearchTerm.Trim(), StringComparison.OrdinalIgnoreCase));
        Func<TenantPhoneNumberData, object> key = request.SortBy?.ToLowerInvariant() switch
        {
            "allocationtype" => n => n.AllocationType,
            "phonetype" => n => n.PhoneType,
            "isused" => n => n.IsUsed == true,
            "createddate" => n => n.CreatedDate,
            _ => n => n.PhoneNumber,
        };
        return string.Equals(request.SortDirection, "desc", StringComparison.OrdinalIgnoreCase) ? found.OrderByDescending(key) : found.OrderBy(key);
    }, request.PageOffset, request.PageSize);

    public Task<UamGenericResponse<TenantPhoneNumberData>> UpdateTenantPhoneNumberAsync(UpdateTenantPhoneNumberRequestCommand request, CallContext context = default) => Run(() =>
    {
        var number = FindNumber(request.TenantCode, request.PhoneNumberId);
        if (!string.IsNullOrWhiteSpace(request.PhoneNumber) && Normalize(request.PhoneNumber) != number.PhoneNumber)
        {
            Require(IsValid(request.PhoneNumber), $"'{request.PhoneNumber}' is not a phone number.");
            Require(Holder(Normalize(request.PhoneNumber)) == null, $"{request.PhoneNumber} is already held.");
            number.PhoneNumber = Normalize(request.PhoneNumber);
        }
        number.AllocationType = request.AllocationType ?? number.AllocationType;
        number.PhoneType = request.PhoneType ?? number.PhoneType;
        number.IsUsed = request.IsUsed ?? number.IsUsed;
        number.UsedById = request.UsedById ?? number.UsedById;
        number.UsedByType = request.UsedByType ?? number.UsedByType;
        number.ModifiedDate = DateTime.UtcNow;
        number.ModifiedBy = CallerId(context);
        return number;
    });

    public Task<UamGenericResponse<TwilioNumberSyncResult>> GetTwilioNumberSyncAsync(TwilioNumberSyncRequest request, CallContext context = default) => Run(() =>
    {
        var tenant = FindTenant(request.TenantCode);
        var account = Account(request.TenantCode);
        var result = new TwilioNumberSyncResult { TwilioCount = account.Count, DbCount = tenant.PhoneNumbers.Count };
        foreach (var twilio in account)
        {
            var stored = tenant.PhoneNumbers.FirstOrDefault(n => n.PhoneNumber == twilio.PhoneNumber);
            string status = stored != null ? TwilioNumberSyncStatus.InBoth
                : Holder(twilio.PhoneNumber) != null ? TwilioNumberSyncStatus.OtherTenant
                : TwilioNumberSyncStatus.OnlyInTwilio;
            result.Items.Add(Item(twilio.PhoneNumber, status, twilio, stored));
        }
        foreach (var stored in tenant.PhoneNumbers.Where(n => account.All(t => t.PhoneNumber != n.PhoneNumber)))
        {
            result.Items.Add(Item(stored.PhoneNumber, TwilioNumberSyncStatus.OnlyInDb, null, stored));
        }
        return result;
    });

    public Task<UamGenericResponse<TenantPhoneNumberBatchResult>> ImportTwilioNumbersAsync(ImportTwilioNumbersRequest request, CallContext context = default) => Run(() =>
    {
        var tenant = FindTenant(request.TenantCode);
        var account = Account(request.TenantCode);
        var result = new TenantPhoneNumberBatchResult { TotalNumbersAttempted = request.PhoneNumbers?.Length ?? 0 };
        foreach (string number in request.PhoneNumbers ?? [])
        {
            if (account.Any(t => t.PhoneNumber == Normalize(number)))
            {
                Add(tenant, number, TenantPhoneNumberData.AnyTypeAllocation, TwilioPhoneType, result, context);
            }
            else
            {
                result.IgnoredNotImportableCount++;
            }
        }
        return result;
    });

    public Task<UamGenericResponse<TwilioNumberWebhookResult>> ConfigureTwilioNumberWebhookAsync(ConfigureTwilioNumberWebhookUamRequest request, CallContext context = default) => Run(() =>
    {
        FindTenant(request.TenantCode);
        var twilio = Account(request.TenantCode).FirstOrDefault(t => t.Sid == request.NumberSid) ?? throw new FaultException(NotFound("Twilio number", request.NumberSid));
        var result = new TwilioNumberWebhookResult
        {
            PhoneNumber = twilio.PhoneNumber,
            NumberSid = twilio.Sid,
            PreviousVoiceUrl = twilio.VoiceUrl ?? string.Empty,
            PreviousVoiceApplicationSid = twilio.VoiceApplicationSid ?? string.Empty,
        };
        result.WebhookStatus = ConfigureWebhook(twilio);
        result.VoiceUrl = twilio.VoiceUrl;
        return result;
    });

    public Task<UamGenericResponse<TwilioNumberTransferResult>> TransferTwilioNumberAsync(TransferTwilioNumberUamRequest request, CallContext context = default) => Run(() =>
    {
        var source = FindTenant(request.SourceTenantCode);
        var destination = FindTenant(request.DestinationTenantCode);
        Require(source != destination, "The source and destination tenants are the same.");
        var sourceAccount = Account(request.SourceTenantCode);
        var twilio = sourceAccount.FirstOrDefault(t => t.Sid == request.NumberSid || t.PhoneNumber == Normalize(request.PhoneNumber))
            ?? throw new FaultException(NotFound("Twilio number", string.IsNullOrEmpty(request.NumberSid) ? request.PhoneNumber : request.NumberSid));
        var result = new TwilioNumberTransferResult { PhoneNumber = twilio.PhoneNumber, NumberSid = twilio.Sid };
        sourceAccount.Remove(twilio);
        Account(request.DestinationTenantCode).Add(twilio);
        var stored = source.PhoneNumbers.FirstOrDefault(n => n.PhoneNumber == twilio.PhoneNumber);
        if (stored == null)
        {
            result.Warnings.Add($"{twilio.PhoneNumber} was not stored for {source.Settings.TenantCode}.");
        }
        else
        {
            if (stored.IsUsed == true)
            {
                result.Warnings.Add($"{twilio.PhoneNumber} was in use by {stored.UsedByType} {stored.UsedById} and is released.");
                Release(stored);
            }
            source.PhoneNumbers.Remove(stored);
            result.SourceRowRemoved = true;
        }
        var added = new TenantPhoneNumberBatchResult();
        Add(destination, twilio.PhoneNumber, TenantPhoneNumberData.AnyTypeAllocation, TwilioPhoneType, added, context);
        result.DestinationRowAdded = added.SuccessfullyInsertedCount == 1;
        result.WebhookStatus = ConfigureWebhook(twilio);
        return result;
    });

    /// <summary>A tenant's numbers in the Twilio account, as the account holds them now.</summary>
    private List<TwilioNumber> Account(string tenantCode)
    {
        if (State.TwilioAccounts == null)
        {
            State.TwilioAccounts = new(StringComparer.OrdinalIgnoreCase);
            foreach (var section in configuration.GetSection("Twilio:Accounts").GetChildren())
            {
                State.TwilioAccounts[section.Key] = section.Get<List<TwilioNumber>>() ?? [];
            }
        }
        return State.TwilioAccounts.TryGetValue(tenantCode, out var numbers) ? numbers : State.TwilioAccounts[tenantCode] = [];
    }

    private string ConfigureWebhook(TwilioNumber twilio)
    {
        string webhook = configuration["WebhookUrl"];
        if (twilio.VoiceUrl == webhook)
        {
            return "AlreadyConfigured";
        }
        (twilio.VoiceUrl, twilio.VoiceApplicationSid) = (webhook, null);
        Send($"Twilio: voice URL of {twilio.PhoneNumber} ({twilio.Sid}) set to {webhook}");
        return "Configured";
    }

    private TwilioNumberSyncItem Item(string phoneNumber, string status, TwilioNumber twilio, TenantPhoneNumberData stored) => new()
    {
        PhoneNumber = phoneNumber,
        SyncStatus = status,
        TwilioSid = twilio?.Sid,
        FriendlyName = twilio?.FriendlyName,
        Voice = twilio?.Voice ?? false,
        Sms = twilio?.Sms ?? false,
        VoiceUrl = twilio?.VoiceUrl,
        WebhookStatus = twilio == null ? null : twilio.VoiceUrl == configuration["WebhookUrl"] ? "Configured" : "NotConfigured",
        DbId = stored?.Id,
        AllocationType = stored?.AllocationType,
        IsUsed = stored?.IsUsed,
        UsedByType = stored?.UsedByType?.ToString(),
        PhoneType = stored?.PhoneType,
    };

    private void Add(TenantState tenant, string phoneNumber, string allocationType, string phoneType, TenantPhoneNumberBatchResult result, CallContext context)
    {
        if (!IsValid(phoneNumber))
        {
            result.IgnoredInvalidFormatCount++;
        }
        else if (Holder(Normalize(phoneNumber)) != null)
        {
            result.IgnoredAlreadyExistingCount++;
        }
        else
        {
            tenant.PhoneNumbers.Add(new TenantPhoneNumberData
            {
                PhoneNumber = Normalize(phoneNumber),
                AllocationType = string.IsNullOrWhiteSpace(allocationType) ? TenantPhoneNumberData.AnyTypeAllocation : allocationType,
                PhoneType = phoneType ?? string.Empty,
                IsUsed = false,
                TenantCode = tenant.Settings.TenantCode,
                CreatedDate = DateTime.UtcNow,
                CreatedBy = CallerId(context),
            });
            result.SuccessfullyInsertedCount++;
        }
    }

    /// <summary>Frees a number, taking it from the user who held it.</summary>
    private void Release(TenantPhoneNumberData number)
    {
        if (number.UsedByType == PhoneNumberUsageType.User && State.Users.TryGetValue(number.UsedById ?? string.Empty, out var user))
        {
            user.PhoneNumbers.RemoveAll(p => p.Id == number.Id);
            user.ActivePhoneNumberId = user.ActivePhoneNumberId == number.Id ? null : user.ActivePhoneNumberId;
        }
        (number.IsUsed, number.UsedByType, number.UsedById) = (false, null, null);
        number.ModifiedDate = DateTime.UtcNow;
    }

    private TenantPhoneNumberData FindNumber(string tenantCode, string id) =>
        FindTenant(tenantCode).PhoneNumbers.FirstOrDefault(n => n.Id == id) ?? throw new FaultException(NotFound("Phone number", id));

    /// <summary>The tenant that holds a number, if any: a number belongs to one tenant at a time.</summary>
    private TenantState Holder(string phoneNumber) =>
        State.Tenants.Values.FirstOrDefault(t => t.PhoneNumbers.Any(n => n.PhoneNumber == phoneNumber));

    private static string Normalize(string phoneNumber) => Separators().Replace(phoneNumber ?? string.Empty, string.Empty);

    /// <summary>E.164: a plus, then 7 to 15 digits not starting with 0.</summary>
    private static bool IsValid(string phoneNumber) => E164().IsMatch(Normalize(phoneNumber));

    [GeneratedRegex(@"[\s\-().]")]
    private static partial Regex Separators();

    [GeneratedRegex(@"^\+[1-9]\d{6,14}$")]
    private static partial Regex E164();
}

/// <summary>A number of the Twilio account, as the settings describe it.</summary>
public class TwilioNumber
{
    public string PhoneNumber { get; set; }
    public string Sid { get; set; }
    public string FriendlyName { get; set; }
    public bool Voice { get; set; }
    public bool Sms { get; set; }
    public string VoiceUrl { get; set; }
    public string VoiceApplicationSid { get; set; }
}
