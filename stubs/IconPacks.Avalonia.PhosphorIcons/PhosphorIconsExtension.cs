// Stand-in for IconPacks.Avalonia.PhosphorIcons (not served): the PhosphorIcons markup extension,
// giving a blank placeholder of icon size for every icon kind.
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Metadata;

[assembly: XmlnsDefinition("https://github.com/MahApps/IconPacks.Avalonia", "IconPacks.Avalonia.PhosphorIcons")]

namespace IconPacks.Avalonia.PhosphorIcons;

public class PhosphorIconsExtension(string kind) : MarkupExtension
{
    public string Kind { get; } = kind;

    public override object ProvideValue(IServiceProvider serviceProvider) =>
        new Border { Width = 16, Height = 16, Tag = Kind };
}
