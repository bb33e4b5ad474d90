using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Soltatix.Api.Services;
using Soltatix.ApiProtocol.Auth;
using UpdateFeed;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: AvaloniaTestApplication(typeof(Soltatix.Tests.TestEnvironment))]

namespace Soltatix.Tests;

/// <summary>
/// Points the files folder of server and client at a fresh temporary home before anything reads
/// it, and builds the headless Avalonia app the client tests run in.
/// </summary>
public static class TestEnvironment
{
    /// <summary>
    /// The temporary home folder, set once by Initialize.
    /// </summary>
    public static string Home { get; private set; } = "";

    /// <summary>
    /// Runs when the assembly loads, before any test or fixture. Code that resolves the home folder
    /// from HOME then sees the temporary folder.
    /// </summary>
    [ModuleInitializer]
    internal static void Initialize()
    {
        Home = Path.Join(Path.GetTempPath(), "soltatix-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Join(Home, "Documents"));
        Environment.SetEnvironmentVariable("HOME", Home);
    }

    /// <summary>
    /// Headless drawing is turned off, so rendering goes through Skia.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<Soltatix.App.App>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });

    /// <summary>
    /// Runs the UI jobs until the condition holds, failing after the timeout.
    /// </summary>
    public static async Task WaitUntil(Func<bool> condition, int timeoutMs = 15000)
    {
        // Polls every 20 ms and runs pending UI-thread jobs between checks. With the default 15000
        // ms this allows about 750 polls before it throws.
        var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        while (!condition())
        {
            if (DateTime.UtcNow > deadline)
                throw new TimeoutException("The condition was not met in time");
            Dispatcher.UIThread.RunJobs();
            await Task.Delay(20);
        }
    }
}

/// <summary>
/// The real server on a free loopback port, with an update feed stand-in beside it.
/// </summary>
public sealed class ServerFixture : WebApplicationFactory<AuthService>
{
    private readonly WebApplication _feed;

    /// <summary>
    /// The same dictionary instance is handed to MapUpdateFeed, so changes tests make to it change
    /// what the feed serves.
    /// </summary>
    public Dictionary<string, string> FeedVersions { get; } = new();

    public ServerFixture()
    {
        var feedBuilder = WebApplication.CreateBuilder();
        _feed = feedBuilder.Build();
        // Port 0 lets the OS choose the port. FeedUrl is read from Urls after StartAsync so that
        // it holds the bound address.
        _feed.Urls.Add("http://127.0.0.1:0");
        _feed.MapUpdateFeed(FeedVersions);
        _feed.StartAsync().GetAwaiter().GetResult();
        FeedUrl = _feed.Urls.First();

        // The server starts in the constructor so Address is ready for all tests. ConfigureWebHost
        // runs during startup and reads FeedUrl, so the feed must be running first.
        UseKestrel(0);
        StartServer();
    }

    public string FeedUrl { get; }

    public Uri Address => ClientOptions.BaseAddress;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("UpdateSettings:FeedUrl", FeedUrl);
    }

    public async Task<string> Login(string username = "sysadmin", string password = "sysadmin")
    {
        using var client = CreateClient();
        var response = await client.PostAsJsonAsync("/Api/Auth/Login", new LoginRequestDto(username, password));
        // Throws on a refused login, for example 401 on a wrong password.
        response.EnsureSuccessStatusCode();
        return (await response.Content.ReadFromJsonAsync<LoginResponseDto>())!.Token;
    }

    /// <summary>
    /// The caller owns the returned client and disposes it.
    /// </summary>
    public async Task<HttpClient> SignedInClient(string username = "sysadmin", string password = "sysadmin")
    {
        var client = CreateClient();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await Login(username, password));
        return client;
    }

    protected override void Dispose(bool disposing)
    {
        // The server is disposed first, then the feed it points at.
        base.Dispose(disposing);
        _feed.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }
}

/// <summary>
/// Tests tagged [Collection("server")] all receive this single fixture instance.
/// </summary>
[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture>;
