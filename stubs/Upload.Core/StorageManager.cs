// Stand-in for the Upload.Core package (not served): StorageManager and IFileRef as EmployeesService
// calls them, keeping each file on local disk under a root folder and handing out its file:// URL.
namespace Upload.Core;

public interface IFileRef
{
    string Key { get; }
    string? Url { get; }
}

public class StorageManager(string rootDirectory)
{
    private sealed record LocalFileRef(string Key, string? Url) : IFileRef;

    public async Task<IFileRef> CreateFile(string uploadPath, string key, Stream streamData)
    {
        var filePath = PathOf(uploadPath, key);
        Directory.CreateDirectory(Path.GetDirectoryName(filePath)!);
        await using var file = File.Create(filePath);
        await streamData.CopyToAsync(file);
        return new LocalFileRef(key, new Uri(filePath).AbsoluteUri);
    }

    /// <summary>
    /// Null when no file is stored under the key.
    /// </summary>
    public Task<IFileRef?> GetFile(string uploadPath, string key)
    {
        var filePath = PathOf(uploadPath, key);
        return Task.FromResult<IFileRef?>(File.Exists(filePath) ? new LocalFileRef(key, new Uri(filePath).AbsoluteUri) : null);
    }

    private string PathOf(string uploadPath, string key)
    {
        var filePath = Path.GetFullPath(Path.Join(rootDirectory, uploadPath, key));
        if (!filePath.StartsWith(Path.GetFullPath(rootDirectory), StringComparison.Ordinal))
        {
            throw new ArgumentException("The key leaves the storage folder: " + key);
        }

        return filePath;
    }
}
