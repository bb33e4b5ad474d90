using Microsoft.Extensions.Options;
using Soltatix.Api.AppSettings;
using Soltatix.ApiProtocol.Updates;
using Soltatix.Utils.Attributes.DiService;
using Soltatix.Utils.Helpers;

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
        try
        {
            var newVersion = await UpdateFeed.GetNewerVersion(updateSettings.Value.FeedUrl, ProgramName,
                typeof(AppUpdaterService).Assembly.GetName().Version!);
            return newVersion is null ? null : new CheckForUpdateResponse(newVersion);
        }
        catch (HttpRequestException ex)
        {
            logger.LogError(ex, "Could not reach the update feed at {FeedUrl}", updateSettings.Value.FeedUrl);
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

        var packagePath = await UpdateFeed.DownloadAndStartPackage(updateSettings.Value.FeedUrl, ProgramName, update.NewVersion);
        logger.LogInformation("Installing server version {Version} from {PackagePath}", update.NewVersion, packagePath);
        return true;
    }
}
