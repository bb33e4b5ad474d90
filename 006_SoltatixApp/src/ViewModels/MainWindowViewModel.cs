/*
 * Backs the main window: after login it records the current user, opens pages into a dock area and
 * offers client and server update commands. InitializeAsync must run before any page command,
 * since it sets the dialog owner and creates the DockItemFactory that OpenPageAsync relies on.
 * That factory needs a UniDockService, which has to be assigned beforehand. InitializeAsync then
 * asks the auth API for the current user, stores the result in the shared config and opens the
 * branches page. Both update commands report their outcome only through notifications.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.Input;
using NP.Ava.UniDockService;
using NP.Utilities;
using Soltatix.ApiClients.Declarations;
using Soltatix.App.Config;
using Soltatix.App.Services;
using Soltatix.App.ViewModels.Pages;

namespace Soltatix.App.ViewModels;

public partial class MainWindowViewModel : ViewModelBase {
    public MainWindowViewModel(
        IAuthApiClient      authApiClient,
        IUpdatesApiClient   updatesApiClient,
        IServiceProvider    serviceProvider,
        DialogService       dialogService
    ) : base("Main Window") {
        _authApiClient    = authApiClient;
        _updatesApiClient = updatesApiClient;
        _serviceProvider  = serviceProvider;
        _dialogService    = dialogService;
    }

    private readonly IAuthApiClient _authApiClient;

    private readonly IUpdatesApiClient _updatesApiClient;

    private readonly IServiceProvider _serviceProvider;

    private readonly DialogService _dialogService;

    /// <summary>
    /// Must be assigned before InitializeAsync, which passes it to the dock item factory without a
    /// null check.
    /// </summary>
    public IUniDockService? UniDockService { get; set; }

    /// <summary>
    /// Stays null until InitializeAsync creates it; OpenPageAsync dereferences it without a check.
    /// </summary>
    private DockItemFactory? _dockItemFactory;

    [RelayCommand]
    private async Task OpenPageAsync(string name) {
        // Maps a page name to its view model type and opens it with the "Pages" argument; an
        // unrecognised name does nothing.
        switch (name) {
            case "BranchesPage":
                await _dockItemFactory!.Open<BranchesPageViewModel>("Pages");
                break;
            
            case "EmployeesPage":
                await _dockItemFactory!.Open<EmployeesPageViewModel>("Pages");
                break;
            
            case "NmsServersPage":
                await _dockItemFactory!.Open<NmsServersPageViewModel>("Pages");
                break;
            
            case "UserManagementPage":
                await _dockItemFactory!.Open<UserManagementPageViewModel>("Pages");
                break;
        }
    }


    [RelayCommand]
    private async Task CheckForUpdates() {
        try {
            // True means a newer version was found, and the message tells the user the app will
            // restart.
            var updated = await Program.UpdateSoltatixApp();

            if (!updated) {
                NotifyInfo("You are already on the latest version");
            }
            else {
                NotifyInfo("A new version of Soltatix App is available. App will restart to apply the update.");
            }
        }
        catch (Exception ex) {
            NotifyError(ex.Message);
        }
    }

    [RelayCommand]
    private async Task UpdateServer() {
        var response = await _updatesApiClient.CheckForUpdate();

        // The server is asked first: 404 means no update, 403 means no permission, and any other
        // failure shows its reason phrase.
        if (!response.IsSuccessful) {
            if (response.StatusCode == HttpStatusCode.NotFound) {
                NotifyInfo("No updates available");
            }
            else if (response.StatusCode == HttpStatusCode.Forbidden) {
                NotifyError("You are not authorized to check for updates.");
            }
            else {
                NotifyError($"Failed to check for updates: {response.ReasonPhrase}");
            }

            return;
        }

        // Reached only on success, so Content is used without a null check.
        NotifySuccess($"New version {response.Content.NewVersion} is available. Applying update...");

        try {
            // The install outcome is read from the status code alone: any status other than 404 or
            // 403, other errors included, is reported as an update in progress.
            var updateResponse = await _updatesApiClient.DownloadAndInstallUpdate();

            if (updateResponse.StatusCode == HttpStatusCode.NotFound) {
                NotifyInfo("No updates available");
            }
            else if (updateResponse.StatusCode == HttpStatusCode.Forbidden) {
                NotifyError("You are not authorized to apply updates.");
            }
            else {
                NotifyInfo("Update in progress. Please wait a few seconds.");
            }
        }
        catch (Exception ex) {
            // A thrown exception is still followed by the in-progress notice, which tells the user
            // the error can be ignored.
            NotifyError(ex.Message);
            NotifyInfo("Update in progress. Please wait a few seconds. Previous error can be ignored.");
        }
    }

    public override async ValueTask InitializeAsync(Control owner) {
        await base.InitializeAsync(owner);

        _dialogService.SetDialogOwner(
            TopLevel.GetTopLevel(owner)
            ?? throw new InvalidOperationException($"Could not get top level of {owner}")
        );

        // Built here because it needs UniDockService, which the constructor does not receive.
        _dockItemFactory = new DockItemFactory(UniDockService!, _serviceProvider);

        var response = await _authApiClient.Me();

        // On failure the user info stays unset and no page is opened; Error is used as if always
        // present.
        if (!response.IsSuccessful) {
            NotifyError($"Failed to get user info ({response.Error!.Message}).");
            return;
        }

        AppConfig.Instance.UserInfo = response.Content;
        NotifySuccess($"User \"{response.Content.Username}\" logged in successfully");
        // Once the user is known, the branches page is opened by default.
        await OpenPageAsync("BranchesPage");
    }
}
