/*
 * Exercises the update flow end to end against the shared server fixture. A signed-in client calls
 * the server's check and download-and-install endpoints, and the app's UpdateSoltatixApp is
 * pointed at the fixture's feed URL. Each test sets the version the feed advertises for a package
 * through FeedVersions. The outcome then depends on how that version compares with the running
 * one. Installs are confirmed by polling a trace file under the files root until it names the
 * package and version.
 */
using System.Net;
using System.Net.Http.Json;
using Soltatix.ApiProtocol.Permission;
using Soltatix.ApiProtocol.Updates;
using Soltatix.ApiProtocol.UserDtos;
using Soltatix.App.Config;
using Soltatix.Utils;
using Xunit;

namespace Soltatix.Tests;

/// <summary>
/// The server's and the client's update checks against the update feed stand-in.
/// </summary>
[Collection("server")]
public class UpdateTests(ServerFixture server)
{
    /// <summary>
    /// Both install tests write to this one trace file, so each wait matches on its own
    /// package-and-version text rather than on the file merely existing.
    /// </summary>
    private static readonly string InstalledTrace = Path.Join(SoltatixDirectories.FilesRootDirectory, "Updates", "installed.txt");

    private async Task<HttpClient> UpdaterClient()
    {
        var client = await server.SignedInClient();
        // Grants write access on two AppFunctionality keys before the client is returned; the
        // grant's response is not checked.
        await client.PostAsJsonAsync("/Api/Users/GivePermission", new UserPermissionDto(1, ["AppFunctionality.1.Write", "AppFunctionality.2.Write"]));
        return client;
    }

    [Fact]
    public async Task ServerCheck_ReportsANewerVersionOnly()
    {
        using var client = await UpdaterClient();

        server.FeedVersions["Soltatix.Api"] = "0.9.0";
        // When the feed offers an older version, the check answers NotFound and the install
        // endpoint refuses the same way.
        Assert.Equal(HttpStatusCode.NotFound, (await client.PostAsync("/Api/Updates/check", null)).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.PostAsync("/Api/Updates/download-and-install", null)).StatusCode);

        server.FeedVersions["Soltatix.Api"] = "2.1.0";
        var check = await client.PostAsync("/Api/Updates/check", null);
        Assert.Equal("2.1.0", (await check.Content.ReadFromJsonAsync<CheckForUpdateResponse>())!.NewVersion);
    }

    [Fact]
    public async Task ServerInstall_DownloadsAndRunsThePackage()
    {
        using var client = await UpdaterClient();
        server.FeedVersions["Soltatix.Api"] = "2.2.0";

        Assert.Equal(HttpStatusCode.OK, (await client.PostAsync("/Api/Updates/download-and-install", null)).StatusCode);

        // The OK response comes before the install finishes, so the test polls with WaitUntil
        // until the trace mentions the expected version.
        await TestEnvironment.WaitUntil(() => File.Exists(InstalledTrace) && File.ReadAllText(InstalledTrace).Contains("Soltatix.Api 2.2.0"));
    }

    [Fact]
    public async Task ClientUpdate_FindsNothingOnTheRunningVersion_AndInstallsANewerOne()
    {
        // AppConfig.Instance is process-wide, so this redirects the app's updater to the fixture's
        // feed for the rest of the run.
        AppConfig.Instance.UpdateFeedUrl = server.FeedUrl;

        server.FeedVersions["Soltatix.App"] = typeof(Soltatix.App.Program).Assembly.GetName().Version!.ToString();
        // Advertising exactly the running assembly version makes UpdateSoltatixApp return false,
        // so an equal version does not count as newer.
        Assert.False(await Soltatix.App.Program.UpdateSoltatixApp());

        server.FeedVersions["Soltatix.App"] = "3.0.0";
        Assert.True(await Soltatix.App.Program.UpdateSoltatixApp());
        await TestEnvironment.WaitUntil(() => File.Exists(InstalledTrace) && File.ReadAllText(InstalledTrace).Contains("Soltatix.App 3.0.0"));
    }
}
