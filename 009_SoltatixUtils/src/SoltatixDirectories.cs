using System;
using System.IO;

namespace Soltatix.Utils;

public static class SoltatixDirectories
{
    /// <summary>
    /// Every path below is joined onto this folder under the user's Documents folder, so changing
    /// it relocates licence, keys, config, logs and database together.
    /// </summary>
    public static readonly string FilesRootDirectory = Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "SoltatixVSS");
    public static readonly string LicenseFilePath = Path.Join(FilesRootDirectory, "license.json");
    public static readonly string PublicKeyPath = Path.Join(FilesRootDirectory, "public.pem");

    public static readonly string ClientConfigPath = Path.Join(FilesRootDirectory, "client-config.json");
    /// <summary>
    /// Only the root folder is created by EnsureFilesDirectoryExists; the Logs subfolders are not
    /// created there.
    /// </summary>
    public static readonly string ClientLogFilePath = Path.Join(FilesRootDirectory, "Logs", "Client", "soltatix-client.log");

    public static readonly string ServerSettingsPath = Path.Join(FilesRootDirectory, "server-settings.json");
    public static readonly string ServerLogFilePath = Path.Join(FilesRootDirectory, "Logs", "Server", "soltatix-server.log");
    public static readonly string ServerDbFilePath = Path.Join(FilesRootDirectory, "soltatix-vss.db");

    /// <summary>
    /// Returns false only when creation throws; the message goes to the console and the exception
    /// is swallowed.
    /// </summary>
    public static bool EnsureFilesDirectoryExists()
    {
        if(!Directory.Exists(FilesRootDirectory))
        {
            try
            {
                Directory.CreateDirectory(FilesRootDirectory);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        return true;
    }
}
