using System.Diagnostics;
using System.Net.Http.Json;
using Microsoft.Extensions.Options;
using Soltatix.Api.AppSettings;
using Soltatix.ApiProtocol.Updates;
using Soltatix.Utils;
using Soltatix.Utils.Attributes.DiService;

namespace Soltatix.Api.Services;

/// <summary>
/// Asks the update feed for the newest server version; installing downloads that version's package
/// into the files folder and starts it, and the package ends by restarting the server.
/// </summary>
[Scoped]
public class AppUpdaterService(IOptions<UpdateSettings> updateSettings, ILogger<AppUpdaterService> logger)
{
    private const string ProgramName = "Soltatix.Api";

    /// <summary>
    /// Null when the feed has nothing newer than the running version or cannot be reached.
    /// </summary>
    public async Task<CheckForUpdateResponse?> CheckForUpdates()
    {
        var current = typeof(AppUpdaterService).Assembly.GetName().Version!;
        try
        {
            using var client = new HttpClient();
            var latest = await client.GetFromJsonAsync<CheckForUpdateResponse>($"{FeedUrl}/{ProgramName}/latest");
            if (latest is null || !Version.TryParse(latest.NewVersion, out var newVersion) || newVersion <= current)
            {
                return null;
            }

            return latest;
        }
        catch (HttpRequestException ex)
        {
            logger.LogError(ex, "Could not reach the update feed at {FeedUrl}", FeedUrl);
            return null;
        }
    }

    public async Task<bool> DownloadAndInstallNewVersion()
    {
        var update = await CheckForUpdates();
        if (update is null)
        {
            return false;
        }

        using var client = new HttpClient();
        var package = await client.GetByteArrayAsync($"{FeedUrl}/{ProgramName}/{update.NewVersion}/package");
        var packageDirectory = Path.Join(SoltatixDirectories.FilesRootDirectory, "Updates");
        Directory.CreateDirectory(packageDirectory);
        var packagePath = Path.Join(packageDirectory, $"{ProgramName}-{update.NewVersion}.sh");
        await File.WriteAllBytesAsync(packagePath, package);
        if (!OperatingSystem.IsWindows())
        {
            File.SetUnixFileMode(packagePath, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        }

        logger.LogInformation("Installing server version {Version} from {PackagePath}", update.NewVersion, packagePath);
        Process.Start(new ProcessStartInfo(packagePath) { UseShellExecute = false });
        return true;
    }

    private string FeedUrl => updateSettings.Value.FeedUrl.TrimEnd('/');
}
