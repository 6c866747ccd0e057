using System.Net;
using System.Text;
using Xunit;

namespace Uam.Tests;

[Collection(nameof(ApiCollection))]
public class CallSettingsTests(ApiFixture api)
{
    [Fact]
    public async Task AudioUploads_AreJoinedFromChunksAndDeleted()
    {
        var admin = await api.Tenant("c1");
        // These 150,000 bytes repeat the pattern 0 through 255, and the Media check below requires
        // exactly these bytes under the returned callHoldMusicUri.
        byte[] music = Http.Bytes(150_000);
        var holding = await admin.Send(HttpMethod.Put, "api/v1/tenant/c1/call/holding", content: Http.Form(new { message = "Bitte warten\nMüller" }, ("audio", "hold.mp3", music)));
        var call = holding.Data().GetProperty("tenantCallSettings");
        // The expected text shows the sent newline becoming a space and ü becoming u.
        Assert.Equal("Bitte warten Muller", call.Str("callHoldMessage"));
        Assert.Equal("hold.mp3", call.Str("callHoldMusicFileName"));
        Assert.Equal(music, api.State.Media[call.Str("callHoldMusicUri")]);

        await admin.Send(HttpMethod.Put, "api/v1/tenant/c1/call/outofhours", content: Http.Form(new { message = "Closed" }, ("audio", "closed.wav", Http.Bytes(10))));
        await admin.Send(HttpMethod.Put, "api/v1/tenant/c1/call/autoattendant/menu", content: Http.Form(new { message = "Press 1" }, ("audio", "menu.wav", Http.Bytes(10))));
        await admin.Send(HttpMethod.Put, "api/v1/tenant/c1/call/autoattendant/welcome", content: Http.Form(new { message = "Welcome" }));
        // This form carries two files, the message audio and the music, plus the timeout as a text
        // field that reads back as 40.
        await admin.Send(HttpMethod.Put, "api/v1/tenant/c1/call/waiting", content: Http.Form(new { message = "Wait", callWaitingTimeOutInSeconds = 40 }, ("audio", "wait.wav", Http.Bytes(10)), ("waitingMusic", "tune.mp3", Http.Bytes(10))));

        var settings = (await admin.Get("api/v1/tenant/c1/call")).Data();
        // Joining six fields with '|' checks them in one assert, and the names are in the same
        // order as the expected string.
        Assert.Equal("closed.wav|Press 1|menu.wav|Welcome|40|tune.mp3", string.Join('|', new[] { "outOfHoursAudioFileName", "autoAttendantMenuMessage", "autoAttendantMenuAudioFileName", "autoAttendantWelcomeMessage", "callWaitingTimeOutInSeconds", "callWaitingMusicFileName" }.Select(n => settings.Str(n))));

        foreach (string route in new[] { "holding", "waiting", "waitingmusic", "autoattendant/menu", "outofhours" })
        {
            Assert.Equal(HttpStatusCode.OK, (await admin.Delete($"api/v1/tenant/c1/call/{route}")).Status);
        }
        // Welcome was set without audio, and deleting it is expected to answer BadRequest, unlike
        // the five routes above.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.Delete("api/v1/tenant/c1/call/autoattendant/welcome")).Status);
        settings = (await admin.Get("api/v1/tenant/c1/call")).Data();
        // After the deletes, each of these audio fields reads as JSON null, while the out-of-hours
        // message text stays.
        Assert.All(new[] { "callHoldMusicUri", "callWaitingMessageAudioUrl", "callWaitingMusicUrl", "autoAttendantMenuAudioUrl", "outOfHoursAudioUrl" },
            name => Assert.Equal(System.Text.Json.JsonValueKind.Null, settings.GetProperty(name).ValueKind));
        Assert.Equal("Closed", settings.Str("outOfHoursMessage"));
    }

    [Fact]
    public async Task CombinedForms_StoreEveryPartWithItsOwnNameAndMessage()
    {
        var admin = await api.Tenant("c2");
        // The underscored names arrive as dotted names with the same prefixes as the file parts,
        // so one form fills several requests.
        var form = Http.Form(new { CallWaitingRequest_Message = "W", CallHoldingRequest_Message = "H", OutOfHoursRequest_Message = "O" },
            ("CallHoldingRequest.Audio", "hold.mp3", Http.Bytes(10)), ("OutOfHoursRequest.Audio", "night.wav", Http.Bytes(10)));
        var call = (await admin.Send(HttpMethod.Put, "api/v1/tenant/c2/call/phonesystemaudio", content: form)).Data().GetProperty("tenantCallSettings");
        Assert.Equal("W|H|hold.mp3|O|night.wav", string.Join('|', new[] { "callWaitingMessage", "callHoldMessage", "callHoldMusicFileName", "outOfHoursMessage", "outOfHoursAudioFileName" }.Select(n => call.Str(n))));

        var routing = Http.Form(new { AutoAttendantMenuRequest_Message = "Menu", AutoAttendantWelcomeRequest_Message = "Hello", RCAutoAttendantWelcomeMessage = "RC" },
            ("AutoAttendantMenuRequest.Audio", "menu.wav", Http.Bytes(10)), ("AutoAttendantWelcomeRequest.Audio", "hello.mp3", Http.Bytes(10)));
        call = (await admin.Send(HttpMethod.Put, "api/v1/tenant/c2/call/callroutingsettings", content: routing)).Data().GetProperty("tenantCallSettings");
        Assert.Equal("Menu|menu.wav|Hello|hello.mp3|RC", string.Join('|', new[] { "autoAttendantMenuMessage", "autoAttendantMenuAudioFileName", "autoAttendantWelcomeMessage", "autoAttendantWelcomeAudioFileName", "rcAutoAttendantWelcomeMessage" }.Select(n => call.Str(n))));
    }

    [Fact]
    public async Task LocalNumbers_CsvWithQuotesAndRefusedRows()
    {
        var admin = await api.Tenant("c3");
        // After the header row come three rows: 020 quotes a city containing a comma, 021 has an
        // empty number, and 022 repeats 020's number.
        string csv = "code,city,postal,number\n\"020\",\"London, City\",EC1,+442000000\n021,Leeds,LS1,\n022,Bath,BA1,+442000000\n";
        var failed = (await admin.Send(HttpMethod.Post, "api/v1/tenant/c3/call/upload-numbers", content: Http.Form(null, ("csvFile", "n.csv", Encoding.UTF8.GetBytes(csv))))).Data();
        // Only the refused rows come back, in file order. Row 022 is refused because 020 already
        // stored the same number.
        Assert.Equal(["021:No number.", "022:The tenant already holds this number."], failed.EnumerateArray().Select(f => $"{f.Str("shortCode")}:{f.Str("reason")}"));
        // The single kept number keeps the comma in its city, so a quoted field is not split.
        Assert.Equal("London, City", Assert.Single(api.State.Tenants["c3"].LocalNumbers).City);
    }
}
