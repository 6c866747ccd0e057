/*
 * Tests the user endpoints of both API versions and the service contracts behind them, using the
 * shared ApiFixture. Clients come from api.Client with a caller id and a tenant code, and using a
 * created user's id as the caller makes requests act as that user. One test resolves the
 * discoverable service wrappers from the host's DI container and calls them with gRPC metadata
 * instead of HTTP headers. Side effects such as sent messages and stored voicemails are read back
 * from api.State.
 */
using System.Net;
using System.Text;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Uam.Contract.Models;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Services;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Uam.Tests;

[Collection(nameof(ApiCollection))]
public class UserTests(ApiFixture api)
{
    /// <summary>
    /// Creates a v1 user with a provider link and fails the test unless the call returns OK, then
    /// returns the new id.
    /// </summary>
    private async Task<string> CreateUser(HttpClient client, string first, string email)
    {
        var created = await client.Post("api/v1/user", new { firstName = first, lastName = "Tester", email, provider = "idp", providerUserId = $"remote-{email}" });
        Assert.Equal(HttpStatusCode.OK, created.Status);
        return created.Data().Str("id");
    }

    [Fact]
    public async Task UsersV1_CreateReadSearchAndChangeSettings()
    {
        var admin = api.Client("admin", "u1");
        string id = await CreateUser(admin, "Ada", "ada@u1.test");
        await CreateUser(admin, "Grace", "grace@u1.test");
        // The same email in different case is a conflict, so email uniqueness ignores case.
        Assert.Equal(HttpStatusCode.Conflict, (await admin.Post("api/v1/user", new { firstName = "Ada", email = "ADA@u1.test" })).Status);

        Assert.Equal("Ada", (await admin.Get($"api/v1/user/{id}")).Data().Str("firstName"));
        Assert.Equal(HttpStatusCode.NotFound, (await admin.Get("api/v1/user/missing")).Status);
        Assert.Equal(2, (await admin.Get("api/v1/user")).Data().GetArrayLength());
        // Search ignores case: "GRA" finds exactly one of the two users.
        var found = (await admin.Get("api/v1/user/search?query=GRA")).Data();
        Assert.Equal("grace@u1.test", Assert.Single(found.EnumerateArray()).Str("email"));

        // This client's caller id is the user's own id, for the self-service endpoints.
        var owner = api.Client(id, "u1");
        var status = await owner.Put($"api/v1/user/{id}/availabilityStatus", new { available = true, userStatusId = "busy" });
        Assert.Equal("busy", status.Data().GetProperty("userStatus").Str("userStatusId"));
        var callerId = await owner.Post($"api/v1/user/{id}/callerId", new { callerIdType = "Company", phoneNumberId = "n1" });
        Assert.Equal("Company", callerId.Data().GetProperty("preferences").Str("outgoingCallerIdPreference"));
        Assert.True((await owner.Post("api/v1/user/allowCorsUrls", new { urls = new[] { "https://app.test" } })).Data().GetBoolean());
        // The CORS list the user set is visible to the admin on the user record.
        Assert.Equal("https://app.test", (await admin.Get($"api/v1/user/{id}")).Data().GetProperty("allowedCorsUrls")[0].GetString());

        // Deletion takes ids in the query string, and afterwards the user is gone.
        Assert.True((await admin.Delete($"api/v1/user?userIds={id}")).Data().GetBoolean());
        Assert.Equal(HttpStatusCode.NotFound, (await admin.Get($"api/v1/user/{id}")).Status);
    }

    [Fact]
    public async Task UserVoicemail_UploadChecksTheFileAndKeepsOneActive()
    {
        string id = await CreateUser(api.Client("admin", "u4"), "Val", "val@u4.test");
        var owner = api.Client(id, "u4");
        var text = await owner.Send(HttpMethod.Post, $"api/v1/user/{id}/voicemail", content: Http.Form(new { enableVoicemail = true }, ("audioFile", "note.txt", Http.Bytes(10))));
        Assert.Equal(HttpStatusCode.BadRequest, text.Status);
        // The refused upload leaves nothing in the user's stored voicemails.
        Assert.Empty(api.State.Users[id].Voicemails);

        var first = (await owner.Send(HttpMethod.Post, $"api/v1/user/{id}/voicemail", content: Http.Form(new { enableVoicemail = true }, ("audioFile", "hello.wav", Http.Bytes(100))))).Data();
        Assert.True(first.GetProperty("preferences").GetProperty("enableVoicemail").GetBoolean());
        string firstId = first.GetProperty("voicemails")[0].Str("id");
        // A text-only request adds a text-to-speech greeting, and the earlier greeting stops being
        // active.
        var second = (await owner.Send(HttpMethod.Post, $"api/v1/user/{id}/voicemail", content: Http.Form(new { audioMessage = "Leave a message" }))).Data();
        var voicemails = second.GetProperty("voicemails");
        Assert.False(voicemails[0].GetProperty("isActive").GetBoolean());
        Assert.Equal("TextToSpeech", voicemails[1].Str("playbackMode"));
        string secondId = voicemails[1].Str("id");

        // The active greeting cannot be deleted until another one is made active.
        Assert.Equal(HttpStatusCode.BadRequest, (await owner.Delete($"api/v1/user/{id}/voicemail/{secondId}")).Status);
        await owner.Post($"api/v1/user/{id}/voicemail/{firstId}/active", null);
        var left = (await owner.Delete($"api/v1/user/{id}/voicemail/{secondId}")).Data().GetProperty("voicemails");
        Assert.Equal(firstId, Assert.Single(left.EnumerateArray()).Str("id"));
        // Voicemail settings are updated by PUT with a form body, which can switch voicemail off.
        var off = await owner.Send(HttpMethod.Put, $"api/v1/user/{id}/voicemail", content: Http.Form(new { enableVoicemail = false, sendVoicemailEmail = true }));
        Assert.False(off.Data().GetProperty("preferences").GetProperty("enableVoicemail").GetBoolean());
    }

    [Fact]
    public async Task UsersV2_AreTheSameUsersAsV1()
    {
        var admin = api.Client("admin", "u5");
        var created = await admin.Post("api/v2/user", new { firstName = "Vic", lastName = "Two", email = "vic@u5.test", licenseType = "Premium", roleType = "Admin" });
        string id = created.Data().Str("id");
        // An unknown licence type is refused.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Post("api/v2/user", new { firstName = "X", email = "x@u5.test", licenseType = "Gold" })).Status);
        // A user created through v2 is read through v1 with the same licence.
        Assert.Equal("Premium", (await admin.Get($"api/v1/user/{id}")).Data().Str("licenseType"));

        var updated = await admin.Put("api/v2/user", new { userId = id, lastName = "Three", roleType = "Manager" });
        // The v2 response names this field role, not roleType.
        Assert.Equal("Manager", updated.Data().Str("role"));
        Assert.Equal("Three", (await admin.Get($"api/v2/user?userId={id}")).Data().Str("lastName"));
        await admin.Post("api/v2/user", new { firstName = "Wyn", email = "wyn@u5.test" });
        // With two users in the tenant, offset 1 and limit 1 return one record, the second, while
        // totalItems is 2.
        var page = await admin.Get("api/v2/user/list?offset=1&limit=1");
        Assert.Equal(2, page.Body.GetProperty("totalItems").GetInt32());
        Assert.Equal("wyn@u5.test", page.Data()[0].Str("email"));
        Assert.Equal(["vic@u5.test", "wyn@u5.test"], (await admin.Get("api/v2/user/search?query=u5.test&orderBy=email&order=asc")).Data().EnumerateArray().Select(u => u.Str("email")));

        var self = api.Client(id, "u5");
        Assert.Equal(5, (await self.Put("api/v2/user/profile/settings", new { skipShortCallsInSecond = 5 })).Data().GetProperty("preferences").GetProperty("skipShortCallsInSecond").GetInt32());
        Assert.True((await self.Post("api/v2/user/device/register-push-token", new { deviceId = Guid.Empty, pushToken = "tok" })).Data().GetBoolean());
        // Registering the token puts a message in the fixture's outbox that names the user's email
        // and ends with the token.
        Assert.Contains(api.State.Outbox, m => m.Contains("vic@u5.test") && m.EndsWith("tok"));
        Assert.Equal("Withheld", (await self.Post($"api/v2/user/callerId?userId={id}", new { callerIdType = "Withheld" })).Data().GetProperty("preferences").Str("outgoingCallerIdPreference"));
        Assert.False((await self.Get($"api/v2/user/wrapupstatus?userId={id}")).Data().GetProperty("isInWrapUp").GetBoolean());
        Assert.True((await admin.Delete($"api/v2/user?userIds={id}")).Data().GetBoolean());
    }

    [Fact]
    public async Task BatchCreate_ReadsTheCsvWithUserMapping()
    {
        var admin = api.Client("admin", "u6");
        await admin.Post("api/v2/user", new { firstName = "Old", email = "old@u6.test" });
        string csv = "first,last,email,license,role,phone,mobile,external\n" +
            "Ann,Lee,ann@u6.test,Standard,User,+4420000001,,\n" +
            "Bad,Row,bad@u6.test,Gold,User,,,\n" +
            "Old,Again,old@u6.test,Basic,User,,,\n" +
            ",Nameless,none@u6.test,Basic,User,,,\n";
        // Row numbers count the header as row 1, so the data rows are 2 to 5.
        var result = (await admin.Send(HttpMethod.Post, "api/v2/user/batchprocess", content: Http.Form(null, ("users", "users.csv", Encoding.UTF8.GetBytes(csv))))).Data();

        Assert.Equal(1, result.GetProperty("createdCount").GetInt32());
        // Row 3 has an unknown licence and row 5 an empty first column, so both fail. Row 4
        // repeats an existing email and is ignored, so only row 2 is created.
        Assert.Equal([3, 5], result.GetProperty("failedRows").EnumerateArray().Select(r => r.GetProperty("rowNumber").GetInt32()));
        Assert.Equal("bad@u6.test", result.GetProperty("failedRows")[0].Str("email"));
        Assert.Equal("old@u6.test", Assert.Single(result.GetProperty("ignoredRows").EnumerateArray()).Str("email"));
        Assert.Equal("Standard", (await admin.Get("api/v2/user/search?query=ann@")).Data()[0].Str("licenseType"));
        // An empty CSV file is refused.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Send(HttpMethod.Post, "api/v2/user/batchprocess", content: Http.Form(null, ("users", "empty.csv", [])))).Status);
    }

    [Fact]
    public async Task ContractCalls_GoThroughTheDiscoveryWrappers()
    {
        var admin = api.Client("admin", "u7");
        await admin.Post("api/v2/tenant-settings", new { name = "U7", tenantCode = "u7" });
        await admin.Post("api/v1/license", new { type = "Standard" });
        // The service comes from the wrapper registered in the host's DI container.
        var uam = await api.Host.Services.GetRequiredService<IDiscoverableService<IUamService>>().GetServiceAsync();
        // Caller and tenant travel as gRPC metadata here instead of HTTP headers.
        var context = new ProtoBuf.Grpc.CallContext(new Grpc.Core.CallOptions(new Grpc.Core.Metadata { { "x-user-id", "admin" }, { "x-tenant-code", "u7" } }));

        var created = await uam.CreateUserByAdminAsync(new CreateUserByAdminCommand { Users = [new UserBasicData { FirstName = "Gus", Email = "gus@u7.test", LicenseType = CYVITIX.Service.Datastore.Postgres.Enums.LicenseType.Standard }] }, context);
        var user = Assert.Single(created.Data.CreatedUsers);
        // The user is matched by email, and the phone number given here appears in the returned
        // PhoneNumbers.
        var changed = await uam.UpdateUserInfoAsync(new UpdateUserRequest { UserManagementInfos = [new UserBasicData { Email = "gus@u7.test", LastName = "Grey", LicenseType = CYVITIX.Service.Datastore.Postgres.Enums.LicenseType.Standard, PhoneNumber = "+4420000007" }] }, context);
        var number = Assert.Single(changed.Data).PhoneNumbers[0];
        Assert.Equal(number.Id, (await uam.SetActivePhoneNumber(new SetActivePhoneNumberRequest { UserId = user.Id, PhoneNumberId = number.Id }, context)).Data.ActivePhoneNumberId);
        // Looking up an unknown remote id returns a result whose Error carries the code NotFound.
        Assert.Equal("NotFound", (await uam.GetUserByRemoteIdAsync(new GetUserByRemoteIdRequest { RemoteId = "nobody" }, context)).Error.ErrorCode);

        await uam.UpdateRolePrmission(new UpdateRolePermissionRequest { LicenseType = "Standard", PermissionRequests = [new UserPermissionData { Description = "Calls", Read = true }] }, context);
        // Permissions set for the Standard licence show up for a user who holds that licence.
        var permissions = await api.Client(user.Id, "u7").Get("api/v2/user/permissions");
        Assert.Equal("Calls", Assert.Single(permissions.Data().EnumerateArray()).Str("description"));
        // Either timezone id is accepted.
        Assert.Contains((await uam.GetAvailableTimezones(new GetAvailableTimezoneRequest(), context)).Data, z => z.Id == "UTC" || z.Id == "Etc/UTC");

        var email = await api.Host.Services.GetRequiredService<IDiscoverableService<IEmailService>>().GetServiceAsync();
        // This call runs as the created user, and the voicemail message goes to that user's email.
        var userContext = new ProtoBuf.Grpc.CallContext(new Grpc.Core.CallOptions(new Grpc.Core.Metadata { { "x-user-id", user.Id }, { "x-tenant-code", "u7" } }));
        Assert.True((await email.SendVoiceMailEmail(new SendVoicemailEmailRequest { CallRecordId = "rec-1" }, userContext)).Data);
        Assert.Contains(api.State.Outbox, m => m.StartsWith("E-mail to gus@u7.test") && m.Contains("rec-1"));
        // A request without a call record id comes back with InvalidInput.
        Assert.Equal("InvalidInput", (await email.SendVoiceMailEmail(new SendVoicemailEmailRequest(), userContext)).Error.ErrorCode);
    }

    /// <summary>
    /// No caller id gives 401, and a caller with only the user scope gets 403 on the tenant
    /// listing.
    /// </summary>
    [Fact]
    public async Task Access_NeedsACallerTheAdminScopeAndTheServer()
    {
        Assert.Equal(HttpStatusCode.Unauthorized, (await api.Client(null, "a1").Get("api/v1/user")).Status);
        Assert.Equal(HttpStatusCode.Forbidden, (await api.Client("someone", "a1", "user").Get("api/v2/tenant-settings/tenants")).Status);

        // HostWith(null) builds a host with no backend address. A call that needs the service then
        // gets 503 with details naming IUamService, unlike the 500 from the dropping backend in
        // the audio test.
        using var orphan = ApiFixture.HostWith(null);
        var client = orphan.CreateClient();
        client.DefaultRequestHeaders.Add("X-User-Id", "someone");
        var answer = await client.Get("api/v1/user");
        Assert.Equal(HttpStatusCode.ServiceUnavailable, answer.Status);
        Assert.Contains("IUamService", answer.Body.Str("details"));
    }
}
