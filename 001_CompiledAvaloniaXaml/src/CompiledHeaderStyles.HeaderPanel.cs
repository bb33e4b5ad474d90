/*
 * Builds in code the controls for a tabbed dock group's header. BuildHeaderPanel stacks five
 * controls in a row: a dock-id label, an "Allow Tab Docking" checkbox, an anchor icon, a tab-side
 * combo box and a close button. BuildIconGrid draws each combo box item, and
 * BuildTabOrientationPanel returns an empty wrap panel whose orientation is bound. Every binding
 * goes through ProvideReflectionBinding, so the same service provider is threaded through all
 * builders. Fixed values are set at Template priority rather than as local values.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using NP.Ava.UniDock;
using NP.Ava.Visuals.Behaviors;

namespace CompiledAvaloniaXaml
{
    public partial class CompiledHeaderStyles
    {
        private partial class DockGroupBuilders
        {
            public static object BuildHeaderPanel(IServiceProvider serviceProvider)
            {
                // Finds the nearest TabbedDockGroup ancestor and reads its attached
                // IsInDockEditableState; the label, the checkbox and the combo box all share this
                // path, so they appear and disappear together.
                const string editableStatePath =
                    "$parent[local:TabbedDockGroup].(local:DockAttachedProperties.IsInDockEditableState)";

                var headerPanel = new StackPanel();
                headerPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal, BindingPriority.Template);
                // Sets PointerPressed as the event that HandleEventBehavior is attached to on the
                // whole panel.
                headerPanel.SetValue(HandleEventBehavior.TheEventProperty, InputElement.PointerPressedEvent, BindingPriority.Template);

                // dock id, shown only while the dock is editable
                var dockIdText = new TextBlock();
                headerPanel.Children.Add(dockIdText);
                // The format wraps the group's DockId, so a DockId of 3 shows as "DockId:3".
                dockIdText.Bind(TextBlock.TextProperty, ProvideReflectionBinding(serviceProvider, "$parent[local:TabbedDockGroup].DockId", "DockId:{0}"));
                dockIdText.Bind(Visual.IsVisibleProperty, ProvideReflectionBinding(serviceProvider, editableStatePath));
                dockIdText.SetValue(Layoutable.MarginProperty, new Thickness(5, 0, 5, 0), BindingPriority.Template);
                // Taking the label out of hit testing lets pointer presses over it reach the panel
                // instead.
                dockIdText.SetValue(InputElement.IsHitTestVisibleProperty, false, BindingPriority.Template);

                var allowTabDockingCheckBox = new CheckBox();
                headerPanel.Children.Add(allowTabDockingCheckBox);
                allowTabDockingCheckBox.SetValue(ContentControl.ContentProperty, "Allow Tab Docking", BindingPriority.Template);
                // No source is given, so "AllowTabDocking" resolves against the checkbox's
                // DataContext, and TwoWay writes each toggle back to it.
                allowTabDockingCheckBox.Bind(ToggleButton.IsCheckedProperty, ProvideReflectionBinding(serviceProvider, "AllowTabDocking", mode: BindingMode.TwoWay));
                allowTabDockingCheckBox.SetValue(Layoutable.HeightProperty, 22d, BindingPriority.Template);
                allowTabDockingCheckBox.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                allowTabDockingCheckBox.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                allowTabDockingCheckBox.SetValue(Layoutable.MarginProperty, new Thickness(0, 0, 0, 0), BindingPriority.Template);
                allowTabDockingCheckBox.Bind(Visual.IsVisibleProperty, ProvideReflectionBinding(serviceProvider, editableStatePath));

                var anchorIcon = new TemplatedControl();
                headerPanel.Children.Add(anchorIcon);
                // The resource is resolved once, when the header is built; the control has no
                // content, so its template alone gives its appearance.
                anchorIcon.SetValue(
                    TemplatedControl.TemplateProperty,
                    new StaticResourceExtension("AncorIconTemplate").ProvideValue(serviceProvider),
                    BindingPriority.Template);

                // chooses the side of the tabs
                var tabSideComboBox = new ComboBox();
                headerPanel.Children.Add(tabSideComboBox);
                // Every entry of VisualHelper.Docks becomes one selectable item.
                tabSideComboBox.SetValue(ItemsControl.ItemsSourceProperty, VisualHelper.Docks, BindingPriority.Template);
                tabSideComboBox.Bind(Visual.IsVisibleProperty, ProvideReflectionBinding(serviceProvider, editableStatePath));
                tabSideComboBox.SetValue(TemplatedControl.PaddingProperty, new Thickness(0, 0, 0, 0), BindingPriority.Template);
                tabSideComboBox.SetValue(TemplatedControl.BorderThicknessProperty, new Thickness(0, 0, 0, 0), BindingPriority.Template);
                tabSideComboBox.SetValue(Layoutable.MarginProperty, new Thickness(5, 0, 5, 0), BindingPriority.Template);
                tabSideComboBox.SetValue(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(0xFF000000), BindingPriority.Template);
                tabSideComboBox.SetValue(Visual.OpacityProperty, 0.7, BindingPriority.Template);
                tabSideComboBox.SetValue(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(0x00FFFFFF), BindingPriority.Template);
                tabSideComboBox.SetValue(ToolTip.TipProperty, "Choose Side for Tabs", BindingPriority.Template);
                tabSideComboBox.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                tabSideComboBox.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                // The ancestor is found with FindAncestor rather than the $parent path syntax;
                // TwoWay makes choosing an item set the group's TabStripPlacement, and a change to
                // the placement moves the selection.
                tabSideComboBox.Bind(
                    SelectingItemsControl.SelectedItemProperty,
                    ProvideReflectionBinding(
                        serviceProvider,
                        "TabStripPlacement",
                        mode: BindingMode.TwoWay,
                        relativeSource: new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(TabbedDockGroup) }));
                // The predicate accepts every item, so each item gets a new icon grid built with
                // the same captured service provider.
                tabSideComboBox.SetValue(
                    ItemsControl.ItemTemplateProperty,
                    new FuncDataTemplate(_ => true, (_, _) => (Control)BuildIconGrid(serviceProvider)),
                    BindingPriority.Template);

                var closeButton = new Button();
                headerPanel.Children.Add(closeButton);
                closeButton.Name = "CloseButton";
                (serviceProvider.GetService(typeof(INameScope)) as INameScope)?.Register("CloseButton", closeButton);
                // The "CloseButton" class gives styles a selector for this button, because nothing
                // else is set on it here.
                closeButton.Classes.Add("CloseButton");

                return headerPanel;
            }

            public static object BuildIconGrid(IServiceProvider serviceProvider)
            {
                var iconGrid = new Grid();
                iconGrid.SetValue(Panel.BackgroundProperty, new ImmutableSolidColorBrush(0x00FFFFFF), BindingPriority.Template);
                // An empty path binds to the item itself, and "{0}" turns it into text for the
                // tooltip.
                iconGrid.Bind(ToolTip.TipProperty, ProvideReflectionBinding(serviceProvider, stringFormat: "{0}"));

                var iconPath = new Path();
                iconGrid.Children.Add(iconPath);
                iconPath.SetValue(Layoutable.WidthProperty, 13d, BindingPriority.Template);
                iconPath.SetValue(Layoutable.HeightProperty, 13d, BindingPriority.Template);
                iconPath.SetValue(Shape.StretchProperty, Stretch.Fill, BindingPriority.Template);
                iconPath.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                iconPath.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                // Names Path.Data as the property for FindResourceBehavior; the key is bound on
                // the next line.
                iconPath.SetValue(FindResourceBehavior.ThePropProperty, Path.DataProperty, BindingPriority.Template);
                // The key is built from the item's text, so an item reading "Left" gives the key
                // "BorderLeft".
                iconPath.Bind(FindResourceBehavior.ResourceKeyProperty, ProvideReflectionBinding(serviceProvider, stringFormat: "Border{0}"));
                iconPath.SetValue(Visual.OpacityProperty, 0.5, BindingPriority.Template);
                // The fill follows the Foreground of the enclosing ComboBox (opaque black there),
                // so the icon takes the combo's color at this path's own 0.5 opacity.
                iconPath.Bind(Shape.FillProperty, ProvideReflectionBinding(serviceProvider, "$parent[ComboBox].Foreground"));

                return iconGrid;
            }

            public static object BuildTabOrientationPanel(IServiceProvider serviceProvider)
            {
                var tabsPanel = new WrapPanel();
                // Tabs lay out along the TabOrientation of the nearest TabbedDockGroup; no
                // children are added here.
                tabsPanel.Bind(WrapPanel.OrientationProperty, ProvideReflectionBinding(serviceProvider, "$parent[local:TabbedDockGroup].TabOrientation"));

                return tabsPanel;
            }

            /// <summary>
            /// Defaults: an empty path binds to the source itself, no format is applied, Default
            /// mode defers to the target property's own mode, and no relative source leaves the
            /// DataContext as the source.
            /// </summary>
            private static Binding ProvideReflectionBinding(
                IServiceProvider serviceProvider,
                string path = "",
                string? stringFormat = null,
                BindingMode mode = BindingMode.Default,
                RelativeSource? relativeSource = null)
            {
                var bindingExtension = new ReflectionBindingExtension(path)
                {
                    StringFormat = stringFormat,
                    Mode = mode,
                    RelativeSource = relativeSource
                };

                // The extension is turned into a Binding using the context that CreateContext
                // builds from the service provider.
                return bindingExtension.ProvideValue(CreateContext(serviceProvider));
            }
        }
    }
}
