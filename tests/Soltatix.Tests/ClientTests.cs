/*
 * Drives the login window of the headless app against the shared server while no public key or
 * licence exists. It checks that the failed key download is reported, that login and Reload
 * License are refused, and that a cancelled licence-code dialog downloads nothing. It also checks
 * that a config file that fails to load is left on disk unchanged. Each test opens its own window
 * and closes it at the end, and any file it writes is removed or restored in a finally block.
 */
using System.Reflection;
using Avalonia.Controls;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using Avalonia.Headless.XUnit;
using Soltatix.App.Config;
using Soltatix.App.Services;
using Soltatix.App.ViewModels;
using Soltatix.App.Views;
using Soltatix.Utils;
using Xunit;

namespace Soltatix.Tests;

/// <summary>
/// The client's start and its licence check. No key or licence can be had, so each path ends
/// refused; tries behind the check begin at the main window.
/// </summary>
[Collection("server")]
public class ClientTests(ServerFixture server) : ClientTestBase(server)
{
    /// <summary>
    /// Goes through the AppWindowManager registered in the app's services, so the window is opened
    /// the way the app opens it.
    /// </summary>
    private static LoginWindow OpenLoginWindow() => Services.GetRequiredService<AppWindowManager>().OpenLoginWindow();

    [AvaloniaFact]
    public async Task Start_ShowsTheLoginWindow_AndLoginIsRefusedWithoutALicence()
    {
        // Cleared first so that the later Assert.Null shows this login stored no token, rather
        // than one left by OpenMainWindow in another test.
        AppConfig.Instance.AccessToken = null;
        var window = OpenLoginWindow();
        var vm = (LoginWindowViewModel)window.DataContext!;
        Assert.True(window.IsVisible);
        Assert.Equal((string.Empty, string.Empty), (vm.LoginRequest.Username, vm.LoginRequest.Password));
        // The key download starts when the window opens. Waiting for its failure message means the
        // licence is known to be missing before login is tried.
        await TestEnvironment.WaitUntil(() => Messages(window).Contains("Failed to download public key file"));

        await vm.LoginCommand.ExecuteAsync(window);

        // Find returns the first Expander in the window, which a refused login leaves expanded.
        Assert.Contains("License is not initialized.", Messages(window));
        Assert.True(Find<Expander>(window).IsExpanded);
        Assert.Null(AppConfig.Instance.AccessToken);
        window.Close();
    }

    [Fact]
    public void Config_ThatFailsToLoad_LeavesTheStoredFileAsItIs()
    {
        // The loaded instance has stored its file.
        _ = AppConfig.Instance;
        // The file that AppConfig.Instance wrote is kept so the finally block can put it back,
        // whatever the load does.
        var stored = File.ReadAllText(SoltatixDirectories.ClientConfigPath);
        // A later property of the wrong type fails the load after the first ones were set.
        const string unreadable = """{ "AccessToken": "token", "BackendUrl": "http://server:5000", "UserInfo": 5 }""";
        try
        {
            File.WriteAllText(SoltatixDirectories.ClientConfigPath, unreadable);
            // LoadConfig is private and static, so it is reached by reflection. Renaming it makes
            // GetMethod return null and the test fail here.
            var loaded = (AppConfig)typeof(AppConfig).GetMethod("LoadConfig", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, null)!;

            // The bad file had already set BackendUrl before UserInfo failed, yet the default
            // comes back, so a failed load must not yield a half-read config.
            Assert.Equal("http://localhost:5000", loaded.BackendUrl);
            // The unreadable file must not be overwritten by the failed load.
            Assert.Equal(unreadable, File.ReadAllText(SoltatixDirectories.ClientConfigPath));
        }
        finally
        {
            File.WriteAllText(SoltatixDirectories.ClientConfigPath, stored);
        }
    }

    [AvaloniaFact]
    public async Task ReloadLicense_ReportsTheMissingKey()
    {
        var window = OpenLoginWindow();
        await TestEnvironment.WaitUntil(() => Messages(window).Contains("Failed to download public key file"));
        Find<Expander>(window).IsExpanded = true;
        await TestEnvironment.WaitUntil(() => window.GetVisualDescendants().OfType<Button>().Any(b => Equals(b.Content, "Reload License")));
        // The same text was already shown once at start, so counting first lets the wait below see
        // the new message.
        var reported = Messages(window).Count;

        Click(window, "Reload License");

        await TestEnvironment.WaitUntil(() => Messages(window).Count > reported);
        Assert.Equal("Failed to download public key file", Messages(window).Last());
        // A failed reload must not leave a key file behind.
        Assert.False(File.Exists(SoltatixDirectories.PublicKeyPath));
        window.Close();
    }

    [AvaloniaFact]
    public async Task LicenceCodeDialog_Cancelled_DownloadsNothing()
    {
        // A key file without a key: the licence is looked for next, and its code asked for.
        await File.WriteAllTextAsync(SoltatixDirectories.PublicKeyPath, "no key");
        try
        {
            var window = OpenLoginWindow();
            // With a key file present, the window goes on to ask for the licence code in a
            // FormWindow that it owns.
            var form = await NextForm(window);
            Assert.Equal("Enter the license code", Find<TextBlock>(form).Text);
            Type(form, "SOME-CODE");

            // Closing instead of submitting must leave no licence file and no message that
            // mentions a download.
            Click(form, "Close");

            await TestEnvironment.WaitUntil(() => !form.IsVisible);
            Assert.False(File.Exists(SoltatixDirectories.LicenseFilePath));
            Assert.DoesNotContain(Messages(window), m => m.Contains("download", StringComparison.OrdinalIgnoreCase));
            window.Close();
        }
        finally
        {
            // Removing the key file lets later tests again find no key.
            File.Delete(SoltatixDirectories.PublicKeyPath);
        }
    }

    [AvaloniaFact]
    public async Task MainWindow_GreetsTheSignedInUser_AndStoresTheUserInfo()
    {
        var window = await OpenMainWindow();

        // The greeting names the user that server.Login signed in as, and the same user must be
        // stored in AppConfig.
        Assert.Contains("User \"sysadmin\" logged in successfully", Messages(window));
        Assert.Equal("sysadmin", AppConfig.Instance.UserInfo!.Username);
        window.Close();
    }
}
