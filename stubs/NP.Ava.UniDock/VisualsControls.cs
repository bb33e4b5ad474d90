// Stand-in for the NP.Ava.Visuals controls (not served): the controls and attached properties that
// the compiled control templates (part 002) use.
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Layout;

namespace NP.Ava.Visuals.Controls;

/// <summary>
/// A grid whose rows and columns are added as its children ask for them.
/// </summary>
public class AutoGrid : Grid
{
    public static new readonly AttachedProperty<int> RowProperty =
        AvaloniaProperty.RegisterAttached<AutoGrid, Control, int>("Row");

    public static new readonly AttachedProperty<int> ColumnProperty =
        AvaloniaProperty.RegisterAttached<AutoGrid, Control, int>("Column");

    static AutoGrid()
    {
        RowProperty.Changed.AddClassHandler<Control>((control, _) => Place(control));
        ColumnProperty.Changed.AddClassHandler<Control>((control, _) => Place(control));
    }

    public static new int GetRow(Control control) => control.GetValue(RowProperty);
    public static new void SetRow(Control control, int value) => control.SetValue(RowProperty, value);
    public static new int GetColumn(Control control) => control.GetValue(ColumnProperty);
    public static new void SetColumn(Control control, int value) => control.SetValue(ColumnProperty, value);

    protected override Size MeasureOverride(Size availableSize)
    {
        foreach (var child in Children)
            Place(child);
        return base.MeasureOverride(availableSize);
    }

    private static void Place(Control control)
    {
        var row = GetRow(control);
        var column = GetColumn(control);
        Grid.SetRow(control, row);
        Grid.SetColumn(control, column);
        if (control.Parent is not AutoGrid grid)
            return;
        while (grid.RowDefinitions.Count <= row)
            grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        while (grid.ColumnDefinitions.Count <= column)
            grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
    }
}

public static class AttachedProperties
{
    public static readonly AttachedProperty<IControlTemplate?> MainPartTemplateProperty =
        AvaloniaProperty.RegisterAttached<Control, IControlTemplate?>("MainPartTemplate", typeof(AttachedProperties));

    public static IControlTemplate? GetMainPartTemplate(Control control) => control.GetValue(MainPartTemplateProperty);
    public static void SetMainPartTemplate(Control control, IControlTemplate? value) => control.SetValue(MainPartTemplateProperty, value);
}

/// <summary>
/// A caption beside a contained control, whose look comes from ContainedControlTemplate.
/// </summary>
public class LabeledControl : TemplatedControl
{
    public static readonly StyledProperty<double> TextWidthProperty = AvaloniaProperty.Register<LabeledControl, double>(nameof(TextWidth), double.NaN);
    public static readonly StyledProperty<string?> TextProperty = AvaloniaProperty.Register<LabeledControl, string?>(nameof(Text));
    public static readonly StyledProperty<double> MaxTextWidthProperty = AvaloniaProperty.Register<LabeledControl, double>(nameof(MaxTextWidth), double.PositiveInfinity);
    public static readonly StyledProperty<Avalonia.Media.TextWrapping> TheTextWrappingProperty = AvaloniaProperty.Register<LabeledControl, Avalonia.Media.TextWrapping>(nameof(TheTextWrapping));
    public static readonly StyledProperty<HorizontalAlignment> HorizontalTextAlignmentProperty = AvaloniaProperty.Register<LabeledControl, HorizontalAlignment>(nameof(HorizontalTextAlignment));
    public static readonly StyledProperty<VerticalAlignment> VerticalTextAlignmentProperty = AvaloniaProperty.Register<LabeledControl, VerticalAlignment>(nameof(VerticalTextAlignment), VerticalAlignment.Center);
    public static readonly StyledProperty<string?> TextClassesProperty = AvaloniaProperty.Register<LabeledControl, string?>(nameof(TextClasses));
    public static readonly StyledProperty<IControlTemplate?> ContainedControlTemplateProperty = AvaloniaProperty.Register<LabeledControl, IControlTemplate?>(nameof(ContainedControlTemplate));
    public static readonly StyledProperty<HorizontalAlignment> HorizontalContainedControlAlignmentProperty = AvaloniaProperty.Register<LabeledControl, HorizontalAlignment>(nameof(HorizontalContainedControlAlignment));
    public static readonly StyledProperty<VerticalAlignment> VerticalContainedControlAlignmentProperty = AvaloniaProperty.Register<LabeledControl, VerticalAlignment>(nameof(VerticalContainedControlAlignment), VerticalAlignment.Center);
    public static readonly StyledProperty<int> ControlRowProperty = AvaloniaProperty.Register<LabeledControl, int>(nameof(ControlRow));
    public static readonly StyledProperty<int> ControlColumnProperty = AvaloniaProperty.Register<LabeledControl, int>(nameof(ControlColumn), 1);

    public double TextWidth { get => GetValue(TextWidthProperty); set => SetValue(TextWidthProperty, value); }
    public string? Text { get => GetValue(TextProperty); set => SetValue(TextProperty, value); }
    public double MaxTextWidth { get => GetValue(MaxTextWidthProperty); set => SetValue(MaxTextWidthProperty, value); }
    public Avalonia.Media.TextWrapping TheTextWrapping { get => GetValue(TheTextWrappingProperty); set => SetValue(TheTextWrappingProperty, value); }
    public HorizontalAlignment HorizontalTextAlignment { get => GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
    public VerticalAlignment VerticalTextAlignment { get => GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }
    public string? TextClasses { get => GetValue(TextClassesProperty); set => SetValue(TextClassesProperty, value); }
    public IControlTemplate? ContainedControlTemplate { get => GetValue(ContainedControlTemplateProperty); set => SetValue(ContainedControlTemplateProperty, value); }
    public HorizontalAlignment HorizontalContainedControlAlignment { get => GetValue(HorizontalContainedControlAlignmentProperty); set => SetValue(HorizontalContainedControlAlignmentProperty, value); }
    public VerticalAlignment VerticalContainedControlAlignment { get => GetValue(VerticalContainedControlAlignmentProperty); set => SetValue(VerticalContainedControlAlignmentProperty, value); }
    public int ControlRow { get => GetValue(ControlRowProperty); set => SetValue(ControlRowProperty, value); }
    public int ControlColumn { get => GetValue(ControlColumnProperty); set => SetValue(ControlColumnProperty, value); }
}
