// Stand-in for the NP.Ava.Visuals behaviors of the dock library (not served): the attached
// properties that the compiled templates (parts 001 and 002) set, each with its plainest behaviour.
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Interactivity;

namespace NP.Ava.Visuals.Behaviors;

/// <summary>
/// Marks the named routed event as handled on the control it is set on.
/// </summary>
public class HandleEventBehavior
{
    public static readonly AttachedProperty<RoutedEvent?> TheEventProperty =
        AvaloniaProperty.RegisterAttached<HandleEventBehavior, Control, RoutedEvent?>("TheEvent");

    static HandleEventBehavior()
    {
        TheEventProperty.Changed.AddClassHandler<Control>((control, e) =>
        {
            if (e.NewValue is RoutedEvent routedEvent)
                control.AddHandler(routedEvent, new EventHandler<RoutedEventArgs>((_, args) => args.Handled = true));
        });
    }

    public static RoutedEvent? GetTheEvent(Control control) => control.GetValue(TheEventProperty);
    public static void SetTheEvent(Control control, RoutedEvent? value) => control.SetValue(TheEventProperty, value);
}

/// <summary>
/// Sets the property named by TheProp to the resource found under ResourceKey.
/// </summary>
public class FindResourceBehavior
{
    public static readonly AttachedProperty<AvaloniaProperty?> ThePropProperty =
        AvaloniaProperty.RegisterAttached<FindResourceBehavior, Control, AvaloniaProperty?>("TheProp");

    public static readonly AttachedProperty<object?> ResourceKeyProperty =
        AvaloniaProperty.RegisterAttached<FindResourceBehavior, Control, object?>("ResourceKey");

    static FindResourceBehavior()
    {
        ThePropProperty.Changed.AddClassHandler<Control>((control, _) => Apply(control));
        ResourceKeyProperty.Changed.AddClassHandler<Control>((control, _) => Apply(control));
    }

    private static void Apply(Control control)
    {
        if (GetTheProp(control) is { } property && GetResourceKey(control) is { } key &&
            control.TryFindResource(key, out var value))
        {
            control.SetValue(property, value);
        }
    }

    public static AvaloniaProperty? GetTheProp(Control control) => control.GetValue(ThePropProperty);
    public static void SetTheProp(Control control, AvaloniaProperty? value) => control.SetValue(ThePropProperty, value);
    public static object? GetResourceKey(Control control) => control.GetValue(ResourceKeyProperty);
    public static void SetResourceKey(Control control, object? value) => control.SetValue(ResourceKeyProperty, value);
}

/// <summary>
/// Marks a header as draggable; the stand-in does not drag.
/// </summary>
public class DragHeaderBehavior
{
    public static readonly AttachedProperty<bool> IsSetProperty =
        AvaloniaProperty.RegisterAttached<DragHeaderBehavior, Control, bool>("IsSet");

    public static bool GetIsSet(Control control) => control.GetValue(IsSetProperty);
    public static void SetIsSet(Control control, bool value) => control.SetValue(IsSetProperty, value);
}

/// <summary>
/// Marks tabs as draggable; the stand-in does not drag.
/// </summary>
public class DragTabBehavior
{
    public static readonly AttachedProperty<bool> IsSetProperty =
        AvaloniaProperty.RegisterAttached<DragTabBehavior, Control, bool>("IsSet");

    public static bool GetIsSet(Control control) => control.GetValue(IsSetProperty);
    public static void SetIsSet(Control control, bool value) => control.SetValue(IsSetProperty, value);
}

/// <summary>
/// The splitter position while a grid part is being resized; null when none is.
/// </summary>
public class GridPartsResizeBehavior
{
    public static readonly AttachedProperty<double?> CurrentSplitterPositionProperty =
        AvaloniaProperty.RegisterAttached<GridPartsResizeBehavior, Control, double?>("CurrentSplitterPosition");

    public static double? GetCurrentSplitterPosition(Control control) => control.GetValue(CurrentSplitterPositionProperty);
    public static void SetCurrentSplitterPosition(Control control, double? value) => control.SetValue(CurrentSplitterPositionProperty, value);
}

/// <summary>
/// While IsOpen, shows Content through ContentTemplate on top of the panel it is set on.
/// </summary>
public class OverlayBehavior
{
    public static readonly AttachedProperty<Control?> OverlayedControlProperty =
        AvaloniaProperty.RegisterAttached<OverlayBehavior, Control, Control?>("OverlayedControl");

    public static readonly AttachedProperty<object?> ContentProperty =
        AvaloniaProperty.RegisterAttached<OverlayBehavior, Control, object?>("Content");

    public static readonly AttachedProperty<bool> IsOpenProperty =
        AvaloniaProperty.RegisterAttached<OverlayBehavior, Control, bool>("IsOpen");

    public static readonly AttachedProperty<IDataTemplate?> ContentTemplateProperty =
        AvaloniaProperty.RegisterAttached<OverlayBehavior, Control, IDataTemplate?>("ContentTemplate");

    private static readonly AttachedProperty<ContentControl?> OverlayProperty =
        AvaloniaProperty.RegisterAttached<OverlayBehavior, Control, ContentControl?>("Overlay");

    static OverlayBehavior()
    {
        IsOpenProperty.Changed.AddClassHandler<Panel>((panel, e) =>
        {
            if (panel.GetValue(OverlayProperty) is { } overlay)
            {
                panel.Children.Remove(overlay);
                panel.SetValue(OverlayProperty, null);
            }

            if (e.NewValue is true)
            {
                overlay = new ContentControl { Content = GetContent(panel), ContentTemplate = GetContentTemplate(panel) };
                panel.Children.Add(overlay);
                panel.SetValue(OverlayProperty, overlay);
            }
        });
    }

    public static Control? GetOverlayedControl(Control control) => control.GetValue(OverlayedControlProperty);
    public static void SetOverlayedControl(Control control, Control? value) => control.SetValue(OverlayedControlProperty, value);
    public static object? GetContent(Control control) => control.GetValue(ContentProperty);
    public static void SetContent(Control control, object? value) => control.SetValue(ContentProperty, value);
    public static bool GetIsOpen(Control control) => control.GetValue(IsOpenProperty);
    public static void SetIsOpen(Control control, bool value) => control.SetValue(IsOpenProperty, value);
    public static IDataTemplate? GetContentTemplate(Control control) => control.GetValue(ContentTemplateProperty);
    public static void SetContentTemplate(Control control, IDataTemplate? value) => control.SetValue(ContentTemplateProperty, value);
}

/// <summary>
/// Adds the space-separated class names it holds to the control it is set on.
/// </summary>
public class ClassesBehavior
{
    public static readonly AttachedProperty<string?> TheClassesProperty =
        AvaloniaProperty.RegisterAttached<ClassesBehavior, StyledElement, string?>("TheClasses");

    static ClassesBehavior()
    {
        TheClassesProperty.Changed.AddClassHandler<StyledElement>((element, e) =>
        {
            foreach (var name in (e.OldValue as string ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries))
                element.Classes.Remove(name);
            element.Classes.AddRange((e.NewValue as string ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries));
        });
    }

    public static string? GetTheClasses(StyledElement element) => element.GetValue(TheClassesProperty);
    public static void SetTheClasses(StyledElement element, string? value) => element.SetValue(TheClassesProperty, value);
}
