using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Uam.Tests;

/// <summary>The UAM server stand-in on a loopback port and the example host joined to it through discovery.</summary>
public sealed class ApiFixture : IAsyncLifetime
{
    public WebApplication Server { get; private set; }
    public WebApplicationFactory<Program> Host { get; private set; }
    public string ServerUrl { get; private set; }

    /// <summary>
    /// Resolves the server's registered UamState so a test can check what requests stored, such as
    /// Media or a tenant's LocalNumbers. It works only after InitializeAsync has built Server.
    /// </summary>
    public UamServer.UamState State => (UamServer.UamState)Server.Services.GetService(typeof(UamServer.UamState));

    public async Task InitializeAsync()
    {
        // Binding to port 0 lets the OS choose a free port. The listener is stopped right away so
        // the server can bind that same port, which then forms ServerUrl.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ServerUrl = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        string contentRoot = Directory.CreateTempSubdirectory("uam-server").FullName;
        Server = UamServer.ServerProgram.Build([
            $"--contentRoot={contentRoot}",
            $"--UamContract:ServiceUrl={ServerUrl}",
            "--WebhookUrl=http://127.0.0.1:5080/hooks/voice",
            "--Twilio:Accounts:tw-a:0:PhoneNumber=+15550000001", "--Twilio:Accounts:tw-a:0:Sid=PNA1", "--Twilio:Accounts:tw-a:0:Voice=true",
            "--Twilio:Accounts:tw-a:1:PhoneNumber=+15550000002", "--Twilio:Accounts:tw-a:1:Sid=PNA2",
            "--Twilio:Accounts:tw-b:0:PhoneNumber=+15550000003", "--Twilio:Accounts:tw-b:0:Sid=PNB1",
        ]);
        await Server.StartAsync();
        Host = HostWith(ServerUrl);
    }

    /// <summary>
    /// The returned factory's host resolves the CYVITIX.Uam service at discoveryAddress. The host
    /// starts only when a client is first created from it.
    /// </summary>
    public static WebApplicationFactory<Program> HostWith(string discoveryAddress) =>
        new WebApplicationFactory<Program>().WithWebHostBuilder(b => b.UseSetting("Discovery:CYVITIX.Uam", discoveryAddress));

    public HttpClient Client(string userId, string tenantCode, string scope = "admin")
    {
        var client = Host.CreateClient();
        // A null userId leaves X-User-Id out, while X-Tenant-Code and X-Scope are always sent,
        // with the scope defaulting to admin.
        if (userId != null)
        {
            client.DefaultRequestHeaders.Add("X-User-Id", userId);
        }
        client.DefaultRequestHeaders.Add("X-Tenant-Code", tenantCode);
        client.DefaultRequestHeaders.Add("X-Scope", scope);
        return client;
    }

    /// <summary>A new tenant named "Tenant {code}", and a client of its admin.</summary>
    public async Task<HttpClient> Tenant(string code)
    {
        // The tenant is created over the v2 API by its own admin. The assert stops the test at
        // once if this is not OK, so later calls can rely on the tenant existing.
        var admin = Client("admin", code);
        Assert.Equal(HttpStatusCode.OK, (await admin.Post("api/v2/tenant-settings", new { name = $"Tenant {code}", tenantCode = code })).Status);
        return admin;
    }

    public async Task DisposeAsync()
    {
        await Host.DisposeAsync();
        await Server.DisposeAsync();
    }
}

/// <summary>
/// xUnit shares one ApiFixture across every class marked with this collection and does not run
/// those classes in parallel, so server state lasts between tests.
/// </summary>
[CollectionDefinition(nameof(ApiCollection))]
public class ApiCollection : ICollectionFixture<ApiFixture>
{
}

/// <summary>Calls through HTTP and reads the answer as JSON.</summary>
public static class Http
{
    public static async Task<(HttpStatusCode Status, JsonElement Body)> Send(this HttpClient client, HttpMethod method, string url, object json = null, HttpContent content = null)
    {
        // An explicit content takes precedence over json. Otherwise, a non-null json is serialized
        // as UTF-8 application/json, and with neither the request has no body.
        var request = new HttpRequestMessage(method, url) { Content = content ?? (json == null ? null : new StringContent(JsonSerializer.Serialize(json), Encoding.UTF8, "application/json")) };
        var response = await client.SendAsync(request);
        string text = await response.Content.ReadAsStringAsync();
        // A body starting with '{' or '[' is parsed as JSON. Any other text, an empty body
        // included, is wrapped as a JSON string, so Body is always a JsonElement.
        return (response.StatusCode, text.Length > 0 && text[0] is '{' or '[' ? JsonDocument.Parse(text).RootElement : JsonDocument.Parse(JsonSerializer.Serialize(text)).RootElement);
    }

    public static Task<(HttpStatusCode Status, JsonElement Body)> Get(this HttpClient client, string url) => client.Send(HttpMethod.Get, url);
    public static Task<(HttpStatusCode Status, JsonElement Body)> Post(this HttpClient client, string url, object json) => client.Send(HttpMethod.Post, url, json);
    public static Task<(HttpStatusCode Status, JsonElement Body)> Put(this HttpClient client, string url, object json) => client.Send(HttpMethod.Put, url, json);
    public static Task<(HttpStatusCode Status, JsonElement Body)> Patch(this HttpClient client, string url, object json) => client.Send(HttpMethod.Patch, url, json);
    public static Task<(HttpStatusCode Status, JsonElement Body)> Delete(this HttpClient client, string url) => client.Send(HttpMethod.Delete, url);

    /// <summary>A multipart form of text fields and (name, file name, bytes) files.</summary>
    public static MultipartFormDataContent Form(object fields, params (string Name, string FileName, byte[] Bytes)[] files)
    {
        var form = new MultipartFormDataContent();
        // Each public property of fields becomes a text part, with '_' in its name turned into
        // '.', so CallWaitingRequest_Message is sent as CallWaitingRequest.Message. A null fields
        // adds no text parts.
        foreach (var p in fields?.GetType().GetProperties() ?? [])
        {
            form.Add(new StringContent($"{p.GetValue(fields)}"), p.Name.Replace('_', '.'));
        }
        foreach (var (name, fileName, bytes) in files)
        {
            var file = new ByteArrayContent(bytes);
            file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            form.Add(file, name, fileName);
        }
        return form;
    }

    public static JsonElement Data(this (HttpStatusCode Status, JsonElement Body) answer) => answer.Body.GetProperty("data");

    public static string Str(this JsonElement element, string name) => element.GetProperty(name).ToString();

    /// <summary>
    /// The byte cast wraps, so Bytes(300) holds 0 through 255 and then 0 through 43, giving content
    /// that can be predicted when it is compared.
    /// </summary>
    public static byte[] Bytes(int length) => Enumerable.Range(0, length).Select(i => (byte)i).ToArray();
}
