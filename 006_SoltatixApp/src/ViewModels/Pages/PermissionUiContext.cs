using CommunityToolkit.Mvvm.ComponentModel;

namespace Soltatix.App.ViewModels.Pages;

/// <summary>
/// One resource's row on the permissions panel: its Read and Write keys and whether the selected
/// user holds each. The Had* values are what the user held when the row was built.
/// </summary>
public partial class PermissionUiContext : ObservableObject
{
    public PermissionUiContext(string name, string readKey, string writeKey, bool canRead, bool canWrite)
    {
        Name = name;
        ReadKey = readKey;
        WriteKey = writeKey;
        HadRead = _canRead = canRead;
        HadWrite = _canWrite = canWrite;
    }

    public string Name { get; }
    public string ReadKey { get; }
    public string WriteKey { get; }
    public bool HadRead { get; }
    public bool HadWrite { get; }

    [ObservableProperty]
    private bool _canRead;

    [ObservableProperty]
    private bool _canWrite;
}
