// Stand-in for ActiproSoftware's Avalonia themes (not served): the ThemeResource markup extension
// under their XML namespace, resolving the theme keys that the views name to fixed light-theme values.
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Metadata;

[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/avaloniaui", "ActiproSoftware.UI.Avalonia.Themes")]

namespace ActiproSoftware.UI.Avalonia.Themes;

public class ThemeResourceExtension(string resourceKey) : MarkupExtension
{
    private static readonly Dictionary<string, object> Resources = new()
    {
        ["Container1BackgroundBrush"] = new SolidColorBrush(Color.Parse("#FFFFFF")),
        ["ContainerBackgroundLowest"] = new SolidColorBrush(Color.Parse("#FAFAFA")),
        ["ControlBackgroundBrushSoft"] = new SolidColorBrush(Color.Parse("#F0F0F0")),
        ["ControlBorderBrushSoft"] = new SolidColorBrush(Color.Parse("#D0D0D0")),
        ["DefaultFontSizeLarge"] = 16d,
    };

    public string ResourceKey { get; } = resourceKey;

    public override object ProvideValue(IServiceProvider serviceProvider) =>
        Resources.TryGetValue(ResourceKey, out var value)
            ? value
            : throw new KeyNotFoundException("Theme resource not found: " + ResourceKey);
}
