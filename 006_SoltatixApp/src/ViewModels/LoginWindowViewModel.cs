/*
 * Drives the login window: it makes sure a usable license file is present, then sends the entered
 * credentials to the auth API and hands over to the main window. The license is loaded through
 * LicenseAccessor. When the public key or the license file is missing, that file is downloaded and
 * loading is retried; for the license, the user first enters a code in a form dialog.
 * InitializeAsync must run first, since it sets the dialog owner that the license-code dialog
 * needs and performs the first license load. Login reloads the license again and sends no request
 * unless the accessor reports everything in order.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Soltatix.ApiClients.Declarations;
using Soltatix.ApiProtocol.Auth;
using Soltatix.App.Config;
using Soltatix.App.Models;
using Soltatix.App.Services;
using Soltatix.App.ViewModels.Forms;
using Soltatix.Licensing.Common.Exceptions;
using Soltatix.Utils;


namespace Soltatix.App.ViewModels;

public partial class LoginWindowViewModel : ViewModelBase {
    public LoginWindowViewModel(
        Lazy<IAuthApiClient> authApiClient,
        Lazy<AppWindowManager> appWindowManager,
        DialogService dialogService,
        LicenseAccessor licenseAccessor
    ) : base("Login Window") {
        _authApiClient = authApiClient;
        _appWindowManager = appWindowManager;
        _dialogService = dialogService;
        _licenseAccessor = licenseAccessor;
        // Both login request constructor values start empty, and the backend URL comes from the
        // shared config, or is empty if none is stored.
        _loginRequest = new LoginRequestDto(string.Empty, string.Empty);
        _backendUrl = AppConfig.Instance.BackendUrl ?? string.Empty;
    }

    private readonly Lazy<IAuthApiClient> _authApiClient;

    private readonly Lazy<AppWindowManager> _appWindowManager;

    private readonly DialogService _dialogService;

    private readonly LicenseAccessor _licenseAccessor;

    [ObservableProperty]
    private LoginRequestDto _loginRequest;

    [ObservableProperty]
    private string _backendUrl;

    [ObservableProperty]
    private bool _isValidLicense;

    [ObservableProperty]
    private LicenseTableDto? _license;

    [ObservableProperty]
    private bool _isAdditionalSettingsOpen;

    /// <summary>
    /// Counts consecutive ReloadLicense calls that have not yet ended in a successful load; see the
    /// guard in ReloadLicense.
    /// </summary>
    private int _reloadLoginAttempts;

    [RelayCommand]
    private async Task Login(Window root) {
        await ReloadLicense();

        // A failed check shows the accessor's message and opens the additional settings; no login
        // request is sent.
        var (isLicenseOk, message) = _licenseAccessor.IsEverythingOk();

        if (!isLicenseOk) {
            NotifyError(message);
            IsAdditionalSettingsOpen = true;
            return;
        }

        // The edited backend URL is saved to the shared config before the login request goes out.
        AppConfig.Instance.BackendUrl = BackendUrl;

        try {
            var response = await _authApiClient.Value.Login(LoginRequest);

            if (!response.IsSuccessful) {
                NotifyError(response.Error?.Message ?? "Unknown error");
                return;
            }

            // A successful response is used as if it always carries content, and its token becomes
            // the shared access token.
            AppConfig.Instance.AccessToken = response.Content!.Token;

            _appWindowManager.Value.OpenMainWindow();

            // After the main window opens, the login window is minimized rather than closed.
            root.WindowState = WindowState.Minimized;
        }
        catch (Exception ex) {
            NotifyError(ex.Message);
        }
    }

    public override async ValueTask InitializeAsync(Control owner) {
        await base.InitializeAsync(owner);

        // The owner is set before the first license load, because that load can open the
        // license-code form dialog.
        _dialogService.SetDialogOwner(
            TopLevel.GetTopLevel(owner)
            ?? throw new InvalidOperationException($"Could not get top level of {owner}")
        );

        await ReloadLicense();
    }

    [RelayCommand]
    private async Task ReloadLicense() {
        // Each call counts as one attempt and only a successful load resets the count. With the
        // guard at more than three, counts 0, 1, 2 and 3 proceed and a fifth call in a row returns
        // at once. Retries after a download call this method recursively, and these also count.
        if (_reloadLoginAttempts > 3) {
            return;
        }

        _reloadLoginAttempts++;

        try {
            await _licenseAccessor.LoadLicenseAsync(true);
            License            = new LicenseTableDto(_licenseAccessor.License!);
            IsValidLicense     = _licenseAccessor.IsValidLicense();
            _reloadLoginAttempts = 0;
        }
        catch (PublicKeyNotFoundException) {
            Serilog.Log.Information("Public key not found downloading it.");

            if (await DownloadFile(
                "https://licensing.vendor.example/api/licenses/public-key/",
                SoltatixDirectories.PublicKeyPath
            )) {
                NotifyInfo("Public key downloaded successfully");
                // Retries with the new key; a missing license file may then lead to the code
                // dialog below.
                await ReloadLicense();
            }
            else {
                NotifyError("Failed to download public key file");
            }
        }
        catch (LicenseNotFoundException) {
            Serilog.Log.Information("License not found, asking for code to download it.");
            
            var (result, license) = await _dialogService.OpenFormAsync<LicenseCodeDto>(
                new LicenseCodeFormViewModel() {
                    Title     = "Enter the license code",
                    FormType  = FormType.Create,
                    FormModel = new LicenseCodeDto { LicenseCode = "" }
                }
            );
            
            // If the dialog ends any other way, nothing is downloaded and no message is shown.
            if (result == FormDialogClosingStrategy.Submit) {
                // The entered code becomes the last path segment of the download address.
                if (await DownloadFile(
                    $"https://licensing.vendor.example/api/licenses/download/{license.LicenseCode}",
                    SoltatixDirectories.LicenseFilePath
                )) {
                    NotifyInfo("License downloaded successfully");
                    await ReloadLicense();
                }
                else {
                    NotifyError("Failed to download license file");
                }
            }
        }
        catch (Exception ex) {
            NotifyError(ex.Message);
        }
    }

    /// <summary>
    /// Reads the whole response body into memory and writes it to the path, replacing any existing
    /// file. A non-success status, network failure or write failure is logged and reported as false
    /// instead of thrown.
    /// </summary>
    private async Task<bool> DownloadFile(string url, string destinationPath) {
        try {
            using var client = new HttpClient();

            var response = await client.GetAsync(url);
            response.EnsureSuccessStatusCode();
            var fileBytes = await response.Content.ReadAsByteArrayAsync();

            await File.WriteAllBytesAsync(destinationPath, fileBytes);
            Serilog.Log.Information("Successfully downloaded file to {FilePath}", destinationPath);
            return true;
        }
        catch (Exception ex) {
            Serilog.Log.Error(ex, "Failed to download file from {Url}", url);
            return false;
        }
    }
}
