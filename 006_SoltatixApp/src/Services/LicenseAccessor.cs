/*
 * Loads the signed licence from its fixed file and checks it with a public key file.
 * LoadLicenseAsync must succeed first; until then, IsValidLicense throws and IsEverythingOk
 * reports the missing part. After one successful load, later calls do nothing unless forceReload
 * is set.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using Serilog;
using Soltatix.Licensing.Common;
using Soltatix.Licensing.Common.Exceptions;
using Soltatix.Licensing.Common.Models;
using Soltatix.Utils;

namespace Soltatix.App.Services;

public class LicenseAccessor
{
    public License? License { get; private set; }
    private LicenseManager? _licenseManager;
    private bool _licenseLoaded = false;

    public async Task LoadLicenseAsync(bool forceReload)
    {
        if (_licenseLoaded && !forceReload)
            return;
        
        // Cleared first so that a throw below leaves the accessor not loaded, with no licence
        // from an earlier load left to check.
        _licenseLoaded = false;
        License = null;

        // A missing key file or licence file throws its own exception type and leaves the accessor
        // unloaded.
        if (!File.Exists(SoltatixDirectories.PublicKeyPath))
        {
            throw new PublicKeyNotFoundException();
        }

        if (!File.Exists(SoltatixDirectories.LicenseFilePath))
        {
            throw new LicenseNotFoundException();
        }
            
        var text = await File.ReadAllTextAsync(SoltatixDirectories.LicenseFilePath);
            
        try
        {
            License = JsonSerializer.Deserialize<License>(text);
            _licenseManager = new LicenseManager("", SoltatixDirectories.PublicKeyPath);
            _licenseLoaded = true;
        }
        catch (Exception ex)
        {
            // Parse and setup errors are logged and rethrown, so the caller decides how to report
            // them.
            Log.Error(ex, "Failed to parse license.json.");
            _licenseLoaded = false;
            throw;
        }
    }
    
    public bool IsValidLicense()
    {
        if (License is null)
            throw new InvalidOperationException("License is not initialized.");
        if (_licenseManager is null)
            throw new InvalidOperationException("LicenseManager is not initialized.");

        return _licenseManager.VerifyLicense(License);
    }
    
    public (bool, string) IsEverythingOk()
    {
        if (License is null)
            return (false, "License is not initialized.");
        if (_licenseManager is null)
            return (false, "LicenseManager is not initialized.");

        // The checks run in order, and the first failure's message is returned. For example, a
        // valid signature with an ExpiresAt earlier than the current UTC time gives (false,
        // "License has expired").
        if (!_licenseManager.VerifyLicense(License))
        {
            return (false, "License signature is invalid");
        }

        if (License.Details.ExpiresAt < DateTime.UtcNow)
        {
            return (false, "License has expired");
        }

        return (true, string.Empty);
    }
}
