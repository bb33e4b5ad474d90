using System;
using System.IO;
using System.Text.Json;
using Soltatix.ApiProtocol.UserDtos;
using Soltatix.Utils;

namespace Soltatix.App.Config;

/// <summary>
/// Lazily loaded settings singleton; each property setter writes the whole file at once.
/// </summary>
public class AppConfig
{
    private static readonly object Lock = new();
    private static AppConfig? _instance;
    private string? _accessToken;
    private string? _backendUrl;
    private UserResponseDto? _userInfo;
    private string _updateFeedUrl = "http://localhost:5080";

    public string? AccessToken
    {
        get => _accessToken;
        set
        {
            _accessToken = value;
            // Saving on each set means assigning several properties writes the file several times.
            SaveConfig();
        }
    }

    public string? BackendUrl
    {
        get => _backendUrl;
        set
        {
            _backendUrl = value;
            SaveConfig();
        }
    }

    public UserResponseDto? UserInfo
    {
        get => _userInfo;
        set
        {
            _userInfo = value;
            SaveConfig();
        }
    }

    /// <summary>
    /// Address of the update feed that names the newest client version and serves its package.
    /// </summary>
    public string UpdateFeedUrl
    {
        get => _updateFeedUrl;
        set
        {
            _updateFeedUrl = value;
            SaveConfig();
        }
    }

    private readonly JsonSerializerOptions _jsonOptions = new(JsonSerializerDefaults.General)
    {
        WriteIndented = true
    };


    // use this for accessing the config
    public static AppConfig Instance
    {
        // Double-checked lock, so LoadConfig runs only once even with concurrent first access.
        get
        {
            if (_instance is null)
                lock (Lock)
                {
                    if (_instance is null)
                    {
                        _instance = LoadConfig();
                        // Writes the defaults only where no file is stored yet.
                        _instance.ReinitializeFile(false);
                    }
                }

            return _instance;
        }
    }

    /// <summary>
    /// force deletes the file first; otherwise an existing file is kept and only a missing one is
    /// written.
    /// </summary>
    public void ReinitializeFile(bool force)
    {
        if (force)
        {
            File.Delete(SoltatixDirectories.ClientConfigPath);
        }

        if (File.Exists(SoltatixDirectories.ClientConfigPath))
            return;

        SaveConfig();
    }

    // don't use this
    private static AppConfig LoadConfig()
    {
        try
        {
            if (File.Exists(SoltatixDirectories.ClientConfigPath))
            {
                var json = File.ReadAllText(SoltatixDirectories.ClientConfigPath);
                // Deserializing goes through the public setters; their SaveConfig leaves the file
                // alone, as the instance is not loaded yet.
                var data = JsonSerializer.Deserialize<AppConfig>(json);
                // A file with the JSON literal null falls back to the local default address.
                if (data is null)
                {
                    data = new AppConfig();
                    data.BackendUrl = "http://localhost:5000";
                }

                return data;
            }
        }
        catch (Exception ex)
        {
            // Read or parse errors are only written to the console, and the defaults below are
            // used without overwriting the stored file.
            Console.WriteLine("Error loading config: " + ex.Message);
        }

        return new AppConfig
        {
            BackendUrl = "http://localhost:5000"
        };
    }

    private void SaveConfig()
    {
        // Only the loaded instance writes, so an instance being loaded or made as a fallback
        // cannot overwrite the stored settings.
        if (!ReferenceEquals(this, _instance))
            return;

        try
        {
            var json = JsonSerializer.Serialize(this, _jsonOptions);
            // Write errors are written to the console and swallowed, so the in-memory value and
            // the file can differ.
            File.WriteAllText(SoltatixDirectories.ClientConfigPath, json);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error saving config: " + ex.Message);
        }
    }
}
