/*
 * Drives the phone-number HTTP endpoints end to end through the shared ApiFixture, each test with
 * its own tenant codes so data from other tests in the collection stays out. The first test takes
 * numbers from bulk insert through paging and filtering, assignment to a user, release and
 * deletion. The second covers the provider sync view, import, webhook setup and moving a number
 * between tenants. Each step reads back state that an earlier step wrote, so the calls must run in
 * this order.
 */
using System.Net;
using Xunit;

namespace Uam.Tests;

[Collection(nameof(ApiCollection))]
public class PhoneNumberTests(ApiFixture api)
{
    [Fact]
    public async Task PhoneNumbers_AddFilterAssignAndRelease()
    {
        var admin = await api.Tenant("p1");
        // Four entries go in: a number with spaces, a plain number, the too-short "555" and a
        // repeat of the plain number. The test expects 2 inserted, 1 invalid, 1 already existing
        // and 4 attempted, so a duplicate inside the same request counts as existing and the
        // spaced form is accepted.
        var added = (await admin.Post("api/v1/phone/p1/phonenumber", new { phoneNumbers = new object[] {
            new { phoneNumber = "+1 555 200 0002", allocationType = "Pbx", phoneType = "Mobile" }, new { phoneNumber = "+15552000001" },
            new { phoneNumber = "555" }, new { phoneNumber = "+15552000001" } } })).Data();
        Assert.Equal("2:1:1:4", $"{added.Str("successfullyInsertedCount")}:{added.Str("ignoredInvalidFormatCount")}:{added.Str("ignoredAlreadyExistingCount")}:{added.Str("totalNumbersAttempted")}");

        // With two numbers sorted descending and one per page, offset 1 returns the lower number,
        // while totalItems still counts both.
        var sorted = await admin.Get("api/v1/phone/p1/phonenumber?sortDirection=desc&pageSize=1&pageOffset=1");
        Assert.Equal(2, sorted.Body.GetProperty("totalItems").GetInt32());
        Assert.Equal("+15552000001", Assert.Single(sorted.Data().EnumerateArray()).Str("phoneNumber"));
        // Only the first entry is Pbx, and the search term must not drop its Mobile phone type, or
        // Single fails.
        string id = Assert.Single((await admin.Get("api/v1/phone/p1/phonenumber?allocationType=Pbx&searchTerm=mob")).Data().EnumerateArray()).Str("id");
        Assert.Equal("Web", (await admin.Put($"api/v1/phone/p1/phonenumber/{id}", new { allocationType = "Web" })).Data().Str("allocationType"));

        string user = (await admin.Post("api/v2/user", new { firstName = "Pia", email = "pia@p1.test" })).Data().Str("id");
        Assert.True((await admin.Put("api/v1/phone/assign", new { phoneNumberId = id, assigneeType = "User", assigneeId = user, tenantCode = "p1" })).Data().GetProperty("isSuccess").GetBoolean());
        var used = Assert.Single((await admin.Get("api/v1/phone/p1/phonenumber?isUsed=true")).Data().EnumerateArray());
        Assert.Equal(user, used.Str("usedById"));
        Assert.Equal(id, (await admin.Get($"api/v1/user/{user}")).Data().GetProperty("phoneNumbers")[0].Str("id"));
        // An assigned number cannot be deleted. The release below gives the digits without spaces,
        // so it must match what was stored from the spaced input.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Delete($"api/v1/phone/p1/phonenumber/{id}")).Status);

        await admin.Put("api/v1/phone/release", new { phoneNumber = "+15552000002", tenantCode = "p1" });
        Assert.Equal(0, (await admin.Get($"api/v1/user/{user}")).Data().GetProperty("phoneNumbers").GetArrayLength());
        Assert.Equal(HttpStatusCode.OK, (await admin.Delete($"api/v1/phone/p1/phonenumber/{id}")).Status);
        Assert.Equal(HttpStatusCode.NotFound, (await admin.Delete($"api/v1/phone/p1/phonenumber/{id}")).Status);
    }

    [Fact]
    public async Task TwilioNumbers_SyncImportWebhookAndTransfer()
    {
        var a = await api.Tenant("tw-a");
        var b = await api.Tenant("tw-b");
        await a.Post("api/v1/phone/tw-a/phonenumber", new { phoneNumbers = new[] { new { phoneNumber = "+15550000001" }, new { phoneNumber = "+15559999999" } } });
        await b.Post("api/v1/phone/tw-b/phonenumber", new { phoneNumbers = new[] { new { phoneNumber = "+15550000002" } } });

        var sync = (await a.Get("api/v1/phone/tw-a/twilio-sync")).Data();
        // Tenant a holds ...0001 and ...9999, and tenant b holds ...0002, so the three statuses
        // are in both, owned by the other tenant, and only in the database. Sorting makes the
        // endpoint's item order irrelevant.
        Assert.Equal(["+15550000001:InBoth", "+15550000002:OtherTenant", "+15559999999:OnlyInDb"],
            sync.GetProperty("items").EnumerateArray().Select(i => $"{i.Str("phoneNumber")}:{i.Str("syncStatus")}").Order());
        var imported = (await b.Post("api/v1/phone/tw-b/twilio-sync/import", new { phoneNumbers = new[] { "+15550000003", "+15550000001" } })).Data();
        // Of the two numbers imported into tenant b, the one tenant a already holds counts as not
        // importable.
        Assert.Equal("1:1", $"{imported.Str("successfullyInsertedCount")}:{imported.Str("ignoredNotImportableCount")}");

        var webhook = (await a.Post("api/v1/phone/tw-a/twilio-sync/webhook/PNA1", null)).Data();
        Assert.Equal("Configured|http://127.0.0.1:5080/hooks/voice", $"{webhook.Str("webhookStatus")}|{webhook.Str("voiceUrl")}");
        Assert.Equal("AlreadyConfigured", (await a.Post("api/v1/phone/tw-a/twilio-sync/webhook/PNA1", null)).Data().Str("webhookStatus"));
        // Tenant a cannot configure the webhook for this other id.
        Assert.Equal(HttpStatusCode.NotFound, (await a.Post("api/v1/phone/tw-a/twilio-sync/webhook/PNB1", null)).Status);

        var moved = (await a.Post("api/v1/phone/twilio-transfer", new { sourceTenantCode = "tw-a", destinationTenantCode = "tw-b", numberSid = "PNA1" })).Data();
        Assert.True(moved.GetProperty("sourceRowRemoved").GetBoolean() && moved.GetProperty("destinationRowAdded").GetBoolean());
        var after = (await b.Get("api/v1/phone/tw-b/twilio-sync")).Data();
        // After the move, tenant b's sync lists +15550000001 in both places with its webhook still
        // configured, so the transfer carries the webhook state.
        Assert.Equal("InBoth:Configured", after.GetProperty("items").EnumerateArray().Where(i => i.Str("phoneNumber") == "+15550000001").Select(i => $"{i.Str("syncStatus")}:{i.Str("webhookStatus")}").Single());
    }
}
