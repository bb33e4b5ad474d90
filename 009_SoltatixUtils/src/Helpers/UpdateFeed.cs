using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Soltatix.Utils.Helpers;

/// <summary>
/// Client of the update feed: GET {feed}/{program}/latest answers {"newVersion": "x.y.z"}, and
/// GET {feed}/{program}/{version}/package serves that version's installer package.
/// </summary>
public static class UpdateFeed
{
    private record LatestVersion(string NewVersion);

    /// <summary>
    /// The feed's newest version of the program when it is newer than current, else null.
    /// </summary>
    public static async Task<string?> GetNewerVersion(string feedUrl, string program, Version current)
    {
        using var client = new HttpClient();
        var latest = await client.GetFromJsonAsync<LatestVersion>($"{feedUrl.TrimEnd('/')}/{program}/latest");
        return latest is not null && Version.TryParse(latest.NewVersion, out var newVersion) && newVersion > current
            ? latest.NewVersion
            : null;
    }

    /// <summary>
    /// Downloads the package into the Updates folder under the files folder and starts it; the
    /// package installs the version and restarts the program.
    /// </summary>
    public static async Task<string> DownloadAndStartPackage(string feedUrl, string program, string version)
    {
        using var client = new HttpClient();
        var package = await client.GetByteArrayAsync($"{feedUrl.TrimEnd('/')}/{program}/{version}/package");
        var packageDirectory = Path.Join(SoltatixDirectories.FilesRootDirectory, "Updates");
        Directory.CreateDirectory(packageDirectory);
        var packagePath = Path.Join(packageDirectory, $"{program}-{version}.sh");
        await File.WriteAllBytesAsync(packagePath, package);
        if (!OperatingSystem.IsWindows())
        {
            File.SetUnixFileMode(packagePath, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        }

        using var _ = Process.Start(new ProcessStartInfo(packagePath) { UseShellExecute = false });
        return packagePath;
    }
}
