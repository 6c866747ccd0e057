/*
 * Exercises the tenant-level endpoints of both API versions against the shared ApiFixture. It
 * covers licences and seat allocation, call dispositions, v1 settings, phone-number listing,
 * voicemail and action definitions, then v2 tenant listing and the v2 patch endpoints for details,
 * audio and product licences. Each test creates its own tenant through api.Tenant or api.Client
 * and then reads back what its writes stored, so steps within a test depend on their order. Form
 * bodies are built with Http.Form, and uploaded bytes can be checked directly in api.State.Media.
 */
using System.Net;
using Xunit;

namespace Uam.Tests;

[Collection(nameof(ApiCollection))]
public class TenantTests(ApiFixture api)
{
    /// <summary>
    /// Licence types are unique per tenant. Feature settings can be removed on update and replaced
    /// through the settings endpoint, and allocation counts come from purchased seats and the
    /// licence types users hold.
    /// </summary>
    [Fact]
    public async Task Licences_CountSeatsByTheTypesUsersHold()
    {
        var admin = await api.Tenant("t1");
        string id = (await admin.Post("api/v1/license", new { type = "Premium", description = "Top", featureSettings = new[] { new { name = "recording", isEnabled = true } } })).Data().Str("id");
        Assert.Equal(HttpStatusCode.Conflict, (await admin.Post("api/v1/license", new { type = "Premium" })).Status);
        Assert.Equal(HttpStatusCode.NotFound, (await admin.Put("api/v1/license", new { id = "nope", type = "Premium" })).Status);
        var updated = await admin.Put("api/v1/license", new { id, type = "Premium", description = "Best", removedFeatures = new[] { "recording" } });
        // removedFeatures drops the only feature given at creation, which leaves an empty list.
        Assert.Equal(0, updated.Data().GetProperty("featureSettings").GetArrayLength());
        await admin.Post("api/v1/license/feature/settings", new { id, featureSettings = new[] { new { name = "sms", isEnabled = false } } });
        var listed = Assert.Single((await admin.Get("api/v1/license")).Data().EnumerateArray());
        Assert.Equal("sms", listed.GetProperty("featureSettings")[0].Str("name"));

        await admin.Patch("api/v2/tenant-settings/t1/licenses", new { licensePurchased = new[] { new { type = "Premium", count = 2 } } });
        string user = (await admin.Post("api/v2/user", new { firstName = "Lee", email = "lee@t1.test" })).Data().Str("id");
        var assigned = await admin.Post("api/v1/license/assign", new { userLicenseInfo = new[] { new { userId = user, licenseType = "Premium" } } });
        Assert.Equal("Premium", assigned.Data()[0].Str("licenseType"));
        var allocation = (await admin.Get("api/v1/license/allocation")).Data();
        Assert.Equal(1, allocation.GetProperty("assigned")[0].GetProperty("count").GetInt32());
        // Two Premium seats are bought and one user holds Premium, so assigned is 1 and available
        // is 2 − 1 = 1.
        Assert.Equal(1, allocation.GetProperty("available")[0].GetProperty("count").GetInt32());
        // An unknown user id yields NotFound.
        Assert.Equal(HttpStatusCode.NotFound, (await admin.Post("api/v1/license/assign", new { userLicenseInfo = new[] { new { userId = "ghost", licenseType = "Basic" } } })).Status);
    }

    [Fact]
    public async Task CallDispositions_KeepTheirPositionsInOrder()
    {
        var admin = await api.Tenant("t2");
        foreach (string name in new[] { "Won", "Lost", "Callback" })
        {
            await admin.Post("api/v1/tenant/call-dispositions", new { name });
        }
        // The test relies on the list coming back in creation order, so index 2 is the third
        // disposition.
        string callback = (await admin.Get("api/v1/tenant/call-dispositions")).Data()[2].Str("id");
        // Moving the third entry to position 1 shifts the others down by one: Won goes from 1 to 2
        // and Lost from 2 to 3. The response is the whole reordered list.
        var moved = (await admin.Post("api/v1/tenant/call-dispositions/change-position", new { id = callback, position = 1 })).Data();
        Assert.Equal(["Callback:1", "Won:2", "Lost:3"], moved.EnumerateArray().Select(d => $"{d.Str("name")}:{d.Str("position")}"));
        string won = moved[1].Str("id");
        // An update also answers with the full list, so index 1 is the renamed entry at position
        // 2.
        Assert.Equal("Sale", (await admin.Put("api/v1/tenant/call-dispositions", new { id = won, name = "Sale" })).Data()[1].Str("name"));
        var left = (await admin.Post("api/v1/tenant/call-dispositions/delete", new { id = callback })).Data();
        // Deleting position 1 closes the gap, and the remaining two become 1 and 2.
        Assert.Equal(["Sale:1", "Lost:2"], left.EnumerateArray().Select(d => $"{d.Str("name")}:{d.Str("position")}"));
        Assert.Equal(HttpStatusCode.NotFound, (await admin.Post("api/v1/tenant/call-dispositions/delete", new { id = callback })).Status);
    }

    /// <summary>
    /// Creating settings takes a form body rather than JSON. Reads use the route code when one is
    /// given and the caller's tenant otherwise, and a caller with no tenant gets BadRequest.
    /// </summary>
    [Fact]
    public async Task TenantSettingsV1_ReadByRouteCodeOrTheCallersTenant()
    {
        var admin = api.Client("admin", "t3");
        var created = await admin.Send(HttpMethod.Post, "api/v1/tenant/settings", content: Http.Form(new { tenantCode = "t3", smsHeader = "T3", recordAllCalls = false }));
        Assert.False(created.Data().GetProperty("recordAllCalls").GetBoolean());
        Assert.Equal(HttpStatusCode.Conflict, (await admin.Send(HttpMethod.Post, "api/v1/tenant/settings", content: Http.Form(new { tenantCode = "t3" }))).Status);
        Assert.Equal("T3", (await admin.Get("api/v1/tenant/settings")).Data().Str("smsHeader"));
        // A client from another tenant can still read t3's settings through the route code.
        Assert.Equal("T3", (await api.Client("other", "t3b").Get("api/v1/tenant/settings/t3")).Data().Str("smsHeader"));
        Assert.Equal(HttpStatusCode.NotFound, (await admin.Get("api/v1/tenant/settings/none")).Status);
        // A raw host client carries only a user header, so no tenant is known and the read is
        // refused.
        var noTenant = api.Host.CreateClient();
        noTenant.DefaultRequestHeaders.Add("X-User-Id", "admin");
        Assert.Equal(HttpStatusCode.BadRequest, (await noTenant.Get("api/v1/tenant/settings")).Status);

        // The request nests tenant and call settings, while the response keeps bookmarkLength at
        // the top level and puts call settings under tenantCallSettings.
        var updated = (await admin.Put("api/v1/tenant/settings", new { tenant = new { bookmarkLength = 5 }, callSettings = new { maxConferenceMembers = 7 } })).Data();
        Assert.Equal(5, updated.GetProperty("bookmarkLength").GetInt32());
        Assert.Equal(7, updated.GetProperty("tenantCallSettings").GetProperty("maxConferenceMembers").GetInt32());
        var hours = await admin.Put("api/v1/tenant/settings/t3/businesshours", new { timeSlots = new[] { new { dayOfTheWeek = "Monday", startTime = "09:00", endTime = "17:00" } }, localTimezoneId = "UTC" });
        Assert.Equal("UTC", hours.Data().GetProperty("tenantCallSettings").Str("localTimeZoneId"));
        // A time slot that ends before it starts is rejected.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Put("api/v1/tenant/settings/t3/businesshours", new { timeSlots = new[] { new { dayOfTheWeek = "Monday", startTime = "17:00", endTime = "09:00" } } })).Status);
        Assert.Equal("NEW", (await admin.Put("api/v1/tenant/settings/t3/sms", new { smsHeader = "NEW" })).Data().Str("smsHeader"));

        // The request is sent raw so the response headers stay reachable, because this endpoint
        // marks itself with a Deprecation header.
        var request = new HttpRequestMessage(HttpMethod.Put, "api/v1/tenant/settings/t3/status") { Content = System.Net.Http.Json.JsonContent.Create(new { userStatuses = new[] { new { name = "Lunch" } } }) };
        var statuses = await admin.SendAsync(request);
        Assert.Equal("true", statuses.Headers.GetValues("Deprecation").Single());
        Assert.Contains("Lunch", await statuses.Content.ReadAsStringAsync());

        var logo = (await admin.Send(HttpMethod.Put, "api/v1/tenant/settings/t3/logo", content: Http.Form(null, ("logo", "brand.png", Http.Bytes(50))))).Data();
        Assert.Equal("brand.png", logo.GetProperty("companyLogo").Str("fileName"));
        // The bytes are looked up in the fixture's media store by the location the response
        // returns, so 50 bytes sent must mean 50 bytes stored.
        Assert.Equal(50, api.State.Media[logo.GetProperty("companyLogo").Str("location")].Length);
        // Deleting the logo leaves companyLogo as JSON null; the property itself stays in the
        // response.
        Assert.Equal(System.Text.Json.JsonValueKind.Null, (await admin.Delete("api/v1/tenant/settings/t3/logo")).Data().GetProperty("companyLogo").ValueKind);
    }

    /// <summary>
    /// The v1 tenant listing filters by allocation type and pages with skip and top, and dial-out
    /// options depend on the client type.
    /// </summary>
    [Fact]
    public async Task TenantPhoneNumbersV1_FilterAndDialOutByClientType()
    {
        var admin = await api.Tenant("t4");
        await admin.Post("api/v1/phone/t4/phonenumber", new { phoneNumbers = new object[] { new { phoneNumber = "+15551000001", allocationType = "Pbx" }, new { phoneNumber = "+15551000002", allocationType = "Web" }, new { phoneNumber = "+15551000003" } } });
        var pbx = (await admin.Get("api/v1/tenant/t4/phonenumber?allocationType=Pbx")).Data();
        Assert.Equal("+15551000001", Assert.Single(pbx.GetProperty("phoneNumbers").EnumerateArray()).Str("phoneNumber"));
        var page = (await admin.Get("api/v1/tenant/t4/phonenumber?skip=1&top=1&isUsed=false")).Data();
        // count is the total before paging: with three unused numbers, skip 1 and top 1 return
        // only the second.
        Assert.Equal(3, page.GetProperty("count").GetInt32());
        Assert.Equal("+15551000002", Assert.Single(page.GetProperty("phoneNumbers").EnumerateArray()).Str("phoneNumber"));
        var dialOut = (await admin.Get("api/v1/tenant/DialOutOptions?clientType=Web")).Data().GetProperty("phoneNumbers");
        // For a Web client the Pbx number is left out, which leaves the Web number and the one
        // with no allocation type.
        Assert.Equal(["+15551000002", "+15551000003"], dialOut.EnumerateArray().Select(n => n.Str("phoneNumber")));
    }

    [Fact]
    public async Task TenantVoicemailV1_ChecksTheFileOnTheServer()
    {
        var admin = await api.Tenant("t5");
        var bad = await admin.Send(HttpMethod.Post, "api/v1/tenant/t5/voicemail", content: Http.Form(new { enableVoicemail = true }, ("voicemail", "greeting.exe", Http.Bytes(10))));
        Assert.Equal(HttpStatusCode.BadRequest, bad.Status);
        var first = (await admin.Send(HttpMethod.Post, "api/v1/tenant/t5/voicemail", content: Http.Form(new { enableVoicemail = true, durationInSeconds = 12 }, ("voicemail", "a.mp3", Http.Bytes(10))))).Data();
        Assert.True(first.GetProperty("enableVoicemail").GetBoolean());
        string firstId = first.GetProperty("voicemails")[0].Str("id");
        string tenantId = first.Str("id");
        // The tenant id taken from the response works in the route in place of the tenant code.
        var second = (await admin.Send(HttpMethod.Post, $"api/v1/tenant/{tenantId}/voicemail", content: Http.Form(null, ("voicemail", "b.wav", Http.Bytes(10))))).Data();
        string secondId = second.GetProperty("voicemails")[1].Str("id");
        // The newest upload is the active one, so deleting it is refused until another greeting is
        // activated.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Delete($"api/v1/tenant/t5/voicemail/{secondId}")).Status);
        await admin.Post($"api/v1/tenant/t5/voicemail/{firstId}/active", null);
        var left = (await admin.Delete($"api/v1/tenant/t5/voicemail/{secondId}")).Data().GetProperty("voicemails");
        // Only the first greeting remains, still carrying the 12-second duration sent in its form.
        Assert.Equal(12, Assert.Single(left.EnumerateArray()).GetProperty("durationInSeconds").GetInt32());
    }

    [Fact]
    public async Task ActionDefinitions_CreateListAndUpdate()
    {
        var admin = await api.Tenant("t6");
        var created = (await admin.Post("api/v1/tenant/actions", new { actionDefinitions = new[] { new { actionType = "SendSms", tags = new[] { "lead" } } } })).Data();
        string id = created[0].Str("id");
        // An action type outside the known set is rejected.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Post("api/v1/tenant/actions", new { actionDefinitions = new[] { new { actionType = "Teleport" } } })).Status);
        var updated = await admin.Put("api/v1/tenant/actions", new { actionDefinitions = new[] { new { id, actionType = "Webhook", isActive = false } } });
        Assert.False(updated.Data()[0].GetProperty("isActive").GetBoolean());
        // An id that matches no definition yields NotFound.
        Assert.Equal(HttpStatusCode.NotFound, (await admin.Put("api/v1/tenant/actions", new { actionDefinitions = new[] { new { id = "nope" } } })).Status);
        Assert.Equal("Webhook", Assert.Single((await admin.Get("api/v1/tenant/actions")).Data().EnumerateArray()).Str("actionType"));
    }

    /// <summary>
    /// api.Tenant names each tenant "Tenant " plus its code, as the name lookup shows. The t7-
    /// search term keeps other tests' tenants out of the counts.
    /// </summary>
    [Fact]
    public async Task TenantsV2_ListFilterAndDelete()
    {
        var admin = await api.Tenant("t7-b");
        await api.Tenant("t7-a");
        await api.Tenant("t7-c");
        Assert.Equal(HttpStatusCode.Conflict, (await admin.Post("api/v2/tenant-settings", new { name = "Again", tenantCode = "t7-a" })).Status);
        Assert.Equal("Tenant t7-a", (await admin.Get("api/v2/tenant-settings/t7-a")).Data().Str("name"));
        Assert.Equal(HttpStatusCode.NotFound, (await admin.Get("api/v2/tenant-settings/t7-none")).Status);

        var page = (await admin.Get("api/v2/tenant-settings/tenants?searchTerm=t7-&sortDirection=desc&pageSize=2&pageOffset=1")).Body;
        Assert.Equal(3, page.GetProperty("totalItems").GetInt32());
        // Sorted descending the tenants are t7-c, t7-b and t7-a, and totalItems counts all three.
        // Page size 2 at offset 1 returns b and a, so the offset skips items, not pages.
        Assert.Equal(["Tenant t7-b", "Tenant t7-a"], page.GetProperty("tenants").EnumerateArray().Select(t => t.Str("name")));
        await admin.Delete("api/v2/tenant-settings/t7-b");
        var clients = (await admin.Get("api/v2/tenant-settings/clients?searchTerm=t7-&isDeleted=false&pageSize=10")).Body.GetProperty("clients");
        // The deleted tenant drops out of the isDeleted=false client list but is still found with
        // isDeleted=true.
        Assert.Equal(["t7-a", "t7-c"], clients.EnumerateArray().Select(c => c.Str("tenantCode")));
        var deleted = (await admin.Get("api/v2/tenant-settings/tenants?searchTerm=t7-&isDeleted=true")).Body.GetProperty("tenants");
        Assert.Equal("Tenant t7-b", Assert.Single(deleted.EnumerateArray()).Str("name"));
    }

    /// <summary>
    /// Each PATCH sets one section of the v2 tenant details and invalid values are refused. The
    /// final read shows every section together.
    /// </summary>
    [Fact]
    public async Task TenantDetailsV2_ShowWhatEachPatchSet()
    {
        var admin = await api.Tenant("t8");
        await admin.Patch("api/v2/tenant-settings/t8/crm-details", new { remoteId = "00D", crmType = "Salesforce", instanceUrl = "https://crm.test" });
        // A CRM type outside the accepted set is refused.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Patch("api/v2/tenant-settings/t8/crm-details", new { crmType = "Abacus" })).Status);
        // Lower-case codes are accepted and come back upper-case, while a three-letter code is
        // refused.
        await admin.Patch("api/v2/tenant-settings/t8/allowed-country-codes", new { allowedCountryCodes = new[] { "gb", "US" } });
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Patch("api/v2/tenant-settings/t8/allowed-country-codes", new { allowedCountryCodes = new[] { "GBR" } })).Status);
        await admin.Patch("api/v2/tenant-settings/t8/voip-details", new { voipProvider = "Twilio", accountSid = "AC1", supportRocketPbx = true });
        await admin.Patch("api/v2/tenant-settings/t8/ai-settings", new { summaryInstruction = "Brief", minCharLimit = 40 });
        await admin.Send(HttpMethod.Patch, "api/v2/tenant-settings/t8/call-settings", content: Http.Form(new { callReconnectMessage = "Back", maxConferenceMembers = 9 }));

        var details = (await admin.Get("api/v2/tenant-settings/t8")).Data();
        Assert.Equal("Salesforce", details.GetProperty("crmInfo").Str("crmType"));
        Assert.Equal(["GB", "US"], details.GetProperty("outboundCountryCode").EnumerateArray().Select(c => c.GetString()));
        Assert.Equal("AC1", details.GetProperty("voipInfo").Str("accountSid"));
        // supportRocketPbx set in the voip patch shows up here as pbxDetails.enabled.
        Assert.True(details.GetProperty("pbxDetails").GetProperty("enabled").GetBoolean());
        Assert.Equal(40, details.GetProperty("aiSettings").GetProperty("minCharLimit").GetInt32());
        // The call settings were sent as a form body, unlike the JSON patches before them.
        Assert.Equal("Back", details.GetProperty("tenantCallSettings").Str("callReconnectMessage"));
    }

    /// <summary>
    /// Audio settings accept several audio formats, refuse others and store files in the fixture's
    /// media store. A failing storage backend must give a server error, not a validation error.
    /// </summary>
    [Fact]
    public async Task AudioSettingsV2_StoreFilesAndRefuseBadOnes()
    {
        var admin = await api.Tenant("t9");
        // dataFileName wins over the upload's own name and gets .mp3 added, so the stored key ends
        // in greeting.mp3.
        var voicemail = await admin.Send(HttpMethod.Patch, "api/v2/tenant-settings/t9/voicemail", content: Http.Form(new { enableVoicemail = true, audioMessage = "Hi", dataFileName = "greeting" }, ("audioFile", "x.wav", Http.Bytes(20))));
        Assert.Equal(HttpStatusCode.OK, voicemail.Status);
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Send(HttpMethod.Patch, "api/v2/tenant-settings/t9/voicemail", content: Http.Form(null, ("audioFile", "x.txt", Http.Bytes(20))))).Status);
        await admin.Send(HttpMethod.Patch, "api/v2/tenant-settings/t9/call-waiting", content: Http.Form(new { timeOutInSeconds = 30, message = "Wait" }, ("audioFile", "w.mp3", Http.Bytes(10)), ("musicFile", "m.mp3", Http.Bytes(10))));
        var hold = await admin.Send(HttpMethod.Patch, "api/v2/tenant-settings/t9/call-hold", content: Http.Form(new { message = "Hold" }, ("audioFile", "h.ogg", Http.Bytes(10))));
        Assert.Equal(HttpStatusCode.BadRequest, hold.Status);
        await admin.Send(HttpMethod.Patch, "api/v2/tenant-settings/t9/auto-attendant", content: Http.Form(new { welcomeMessage = "Welcome", menuMessage = "Press 1" }, ("menuAudioFile", "menu.m4a", Http.Bytes(10))));
        await admin.Send(HttpMethod.Patch, "api/v2/tenant-settings/t9/out-of-hours", content: Http.Form(new { message = "Closed" }, ("audioFile", "c.aac", Http.Bytes(10))));

        var details = (await admin.Get("api/v2/tenant-settings/t9")).Data();
        var call = details.GetProperty("tenantCallSettings");
        // Single requires exactly one matching key under the tenant's media prefix. [^12..] keeps
        // the last 12 characters, the length of "greeting.mp3".
        Assert.Equal("greeting.mp3", api.State.Media.Keys.Single(k => k.StartsWith("media/t9/") && k.EndsWith("greeting.mp3"))[^12..]);
        // The refused .txt upload added no second voicemail.
        Assert.Equal("Hi", Assert.Single(details.GetProperty("voicemails").EnumerateArray()).Str("message"));
        Assert.Equal(30, call.GetProperty("callWaitingTimeOutInSeconds").GetInt32());
        Assert.Equal("m.mp3", call.Str("callWaitingMusicFileName"));
        // The refused .ogg hold request stored nothing, not even its message.
        Assert.Equal(System.Text.Json.JsonValueKind.Null, call.GetProperty("callHoldMessage").ValueKind);
        Assert.Equal("menu.m4a", call.Str("autoAttendantMenuAudioFileName"));
        Assert.Equal("Closed", call.Str("outOfHoursMessage"));

        // A backend that drops every connection: its failure is no invalid file.
        var dropping = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        // Port 0 lets the OS pick a free port, and the endless loop closes each connection as soon
        // as it is accepted.
        dropping.Start();
        _ = Task.Run(async () => { while (true) (await dropping.AcceptTcpClientAsync()).Dispose(); });
        // HostWith starts a separate API host that uses the dropping listener as its backend
        // address.
        using var broken = ApiFixture.HostWith($"http://{dropping.LocalEndpoint}");
        var client = broken.CreateClient();
        // The headers are set by hand because this client comes straight from the separate host.
        client.DefaultRequestHeaders.Add("X-User-Id", "admin");
        client.DefaultRequestHeaders.Add("X-Scope", "admin");
        foreach (string part in new[] { "voicemail", "call-waiting" })
        {
            Assert.Equal(HttpStatusCode.InternalServerError, (await client.Send(HttpMethod.Patch, $"api/v2/tenant-settings/t9/{part}", content: Http.Form(null, ("audioFile", "x.wav", Http.Bytes(20))))).Status);
        }
        // Stopping the listener ends the accept loop. Its task is discarded and never awaited.
        dropping.Stop();
    }

    /// <summary>
    /// Product licences tie features to bought seats, and the capabilities read lists only features
    /// that are both enabled and usable.
    /// </summary>
    [Fact]
    public async Task ProductLicencesV2_DecideTheCapabilities()
    {
        var admin = await api.Tenant("t10");
        var catalog = (await admin.Get("api/v2/tenant-settings/catalog/features")).Data();
        Assert.Contains("softphone", catalog.GetProperty("features").EnumerateArray().Select(f => f.Str("code")));
        var licences = await admin.Patch("api/v2/tenant-settings/t10/product-licenses", new { enabledFeatures = new[] { "softphone", "transcription", "ai-summary", "pbx" }, purchased = new[] { new { type = "softphone", count = 2 } } });
        await admin.Post("api/v2/user", new { firstName = "Sam", email = "sam@t10.test", features = new[] { "softphone" } });
        var seat = (await admin.Get("api/v2/tenant-settings/t10/product-licenses")).Data().GetProperty("seats")[0];
        // Two softphone seats are bought and one user is given softphone, so used is 1 and
        // remaining is 2 − 1 = 1.
        Assert.Equal("softphone:2:1:1", $"{seat.Str("code")}:{seat.Str("purchased")}:{seat.Str("used")}:{seat.Str("remaining")}");
        // A feature code outside the catalog is refused.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Patch("api/v2/tenant-settings/t10/product-licenses", new { enabledFeatures = new[] { "teleport" } })).Status);

        // transcription has no seats bought and pbx is not offered on the platform.
        var capabilities = (await admin.Get("api/v2/tenant-settings/t10/capabilities")).Data();
        Assert.Equal(["softphone", "ai-summary"], capabilities.GetProperty("productLicenses").GetProperty("enabledFeatures").EnumerateArray().Select(f => f.GetString()));
        // One licenses patch sets both the purchased licence counts and the enabled product
        // features, as the details read shows.
        await admin.Patch("api/v2/tenant-settings/t10/licenses", new { licensePurchased = new[] { new { type = "Basic", count = 4 } }, productEnabledFeatures = new[] { "softphone" } });
        var details = (await admin.Get("api/v2/tenant-settings/t10")).Data();
        Assert.Equal(4, details.GetProperty("license").GetProperty("purchased")[0].GetProperty("count").GetInt32());
        Assert.Equal(1, details.GetProperty("productLicenses").GetProperty("enabledFeatures").GetArrayLength());
    }
}
