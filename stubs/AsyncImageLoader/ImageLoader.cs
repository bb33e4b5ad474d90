// Stand-in for AsyncImageLoader.Avalonia (not served): the ImageLoader.Source attached property,
// which loads the image at its URL (file: or http(s):) off the UI thread and shows it in the Image.
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media.Imaging;
using Avalonia.Threading;

namespace AsyncImageLoader;

public class ImageLoader
{
    private static readonly HttpClient Http = new();

    public static readonly AttachedProperty<string?> SourceProperty =
        AvaloniaProperty.RegisterAttached<ImageLoader, Image, string?>("Source");

    static ImageLoader()
    {
        SourceProperty.Changed.AddClassHandler<Image>((image, e) => _ = Load(image, e.NewValue as string));
    }

    public static string? GetSource(Image image) => image.GetValue(SourceProperty);
    public static void SetSource(Image image, string? value) => image.SetValue(SourceProperty, value);

    private static async Task Load(Image image, string? url)
    {
        image.Source = null;
        if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
            return;

        try
        {
            var bitmap = await Task.Run(async () =>
            {
                await using var stream = uri.IsFile ? File.OpenRead(uri.LocalPath) : await Http.GetStreamAsync(uri);
                return new Bitmap(stream);
            });

            // Only the latest Source is shown when several loads overlap.
            await Dispatcher.UIThread.InvokeAsync(() =>
            {
                if (GetSource(image) == url)
                    image.Source = bitmap;
            });
        }
        catch (Exception ex) when (ex is IOException or HttpRequestException or UnauthorizedAccessException or ArgumentException)
        {
            Avalonia.Logging.Logger.TryGet(Avalonia.Logging.LogEventLevel.Warning, "ImageLoader")?.Log(image, "Could not load image {Url}: {Message}", url, ex.Message);
        }
    }
}
