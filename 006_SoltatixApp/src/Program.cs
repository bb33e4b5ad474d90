using System;
using System.Threading.Tasks;
using Avalonia;
using Serilog;
using Soltatix.App.Config;
using Soltatix.App.Services;
using Soltatix.Utils;
using Soltatix.Utils.Helpers;

namespace Soltatix.App;

public static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        SoltatixDirectories.EnsureFilesDirectoryExists();

        try
        {
            BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);
        }
        catch (Exception ex)
        {
            Log.Fatal(ex, "The app stopped unexpectedly");
            throw;
        }
        finally
        {
            Log.CloseAndFlush();
        }
    }

    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .LogToTrace();

    /// <summary>
    /// Logs to the client log file at the level LogLevelService's switch holds.
    /// </summary>
    public static void ConfigureLogging(LogLevelService logLevelService)
    {
        Log.Logger = new LoggerConfiguration()
            .MinimumLevel.ControlledBy(logLevelService.LoggingLevelSwitch)
            .WriteTo.File(SoltatixDirectories.ClientLogFilePath)
            .CreateLogger();
    }

    /// <summary>
    /// Asks the update feed for a newer client; when there is one, its package is downloaded and
    /// started, and it restarts the app to apply the update. True means a newer version was found.
    /// </summary>
    public static async Task<bool> UpdateSoltatixApp()
    {
        var feedUrl = AppConfig.Instance.UpdateFeedUrl;
        var newVersion = await UpdateFeed.GetNewerVersion(feedUrl, "Soltatix.App", typeof(Program).Assembly.GetName().Version!);
        if (newVersion is null)
        {
            return false;
        }

        await UpdateFeed.DownloadAndStartPackage(feedUrl, "Soltatix.App", newVersion);
        return true;
    }
}
