/*
 * Builds the visual trees behind dock-group templates: a two-row grid holding a header control,
 * plus a holder whose OverlayBehavior shows a drop panel over the group. BuildRootPanel and
 * BuildOverlayTemplate each hand BuildDropPanelContent to a DataTemplate as deferred content, so
 * the drop panel is built only when the overlay applies that template. Each builder follows the
 * same order: create an element, BeginInit, add it to its parent, push it on the context, set
 * names, values and bindings, then pop it and EndInit. A nested markup extension is evaluated
 * while its outer extension is pushed and ProvideTargetProperty names the outer property.
 * ProvideTargetProperty is cleared after every ProvideValue so no stale target leaks into the next
 * one.
 */
#pragma warning disable 1591
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using Avalonia.Media.Immutable;
using NP.Ava.UniDock;
using NP.Ava.Visuals.Behaviors;
using NP.Ava.Visuals.Converters;

namespace CompiledAvaloniaXaml
{
    public partial class CompiledHeaderStyles {
        
        private partial class DockGroupBuilders
        {
            
            /// <summary>
            /// Returns a Grid whose row 0 holds the header and whose row 1 holds the overlay
            /// holder; the parts are registered by name in the name scope taken from the service
            /// provider, so they can be found by those names afterwards.
            /// </summary>
            public static object BuildRootPanel(IServiceProvider serviceProvider)
            {
                var context = CreateContext(serviceProvider);
                var rootPanel = new Grid();
                // With the stack empty, TargetObject falls back to this grid, so extensions
                // evaluated before the first push still see the root panel as their target.
                context.IntermediateRoot = rootPanel;
                // Initialization stays open until the matching EndInit at the end of the method,
                // after all children and bindings are in place.
                rootPanel.BeginInit();
                context.PushParent(rootPanel);
                // Name
                rootPanel.Name = "PART_RootPanel";
                context.AvaloniaNameScope.Register("PART_RootPanel", rootPanel);
                // RowDefinitions="Auto,*"
                var rowDefinitions = new RowDefinitions();
                rowDefinitions.Capacity = 2;
                // Row 0 sizes to the header's content; the star value of 1 gives row 1 all the
                // remaining height.
                rowDefinitions.Add(new RowDefinition(new GridLength(0, GridUnitType.Auto)));
                rowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Star)));
                rootPanel.RowDefinitions = rowDefinitions;
                // Background="Transparent"
                rootPanel.SetValue(Panel.BackgroundProperty, new ImmutableSolidColorBrush(0x00ffffff), BindingPriority.Template);
                // A bare TemplatedControl gets all of its look from the bound template below; it
                // is never pushed on the context, because none of its values uses a nested
                // extension.
                var headerControl = new TemplatedControl();
                headerControl.BeginInit();
                rootPanel.Children.Add(headerControl);
                headerControl.Name = "HeaderControl";
                context.AvaloniaNameScope.Register("HeaderControl", headerControl);
                // Template="{TemplateBinding StackDockGroup.HeaderControlTemplate}"
                var headerTemplateBinding = new Avalonia.Data.TemplateBinding(StackDockGroup.HeaderControlTemplateProperty);
                // If the templated StackDockGroup changes HeaderControlTemplate, this header's
                // template follows it.
                AvaloniaObjectExtensions.Bind(headerControl, TemplatedControl.TemplateProperty, headerTemplateBinding.ProvideValue());
                headerControl.EndInit();
                var overlayWindowHolder = new Grid();
                overlayWindowHolder.BeginInit();
                rootPanel.Children.Add(overlayWindowHolder);
                // Pushed so that the extensions below see the holder as the parent under
                // construction.
                context.PushParent(overlayWindowHolder);
                // Name
                overlayWindowHolder.Name = "PART_OverlayWindowHolder";
                context.AvaloniaNameScope.Register("PART_OverlayWindowHolder", overlayWindowHolder);
                // Grid.Row="1"
                overlayWindowHolder.SetValue(Grid.RowProperty, 1, BindingPriority.Template);
                // OverlayedControl="{Binding RelativeSource={RelativeSource TemplatedParent}}"
                var overlayedControlExtension = new ReflectionBindingExtension();
                // The binding extension is pushed and the target property set to
                // Binding.RelativeSource while the nested RelativeSourceExtension is evaluated; it
                // is popped again before the outer binding is provided for the real Avalonia
                // property.
                context.PushParent(overlayedControlExtension);
                context.ProvideTargetProperty = XamlIlHelpers.RelativeSourceProperty();
                overlayedControlExtension.RelativeSource = new RelativeSourceExtension(RelativeSourceMode.TemplatedParent).ProvideValue(context);
                context.ProvideTargetProperty = null;
                context.PopParent();
                context.ProvideTargetProperty = OverlayBehavior.OverlayedControlProperty;
                var overlayedControlBinding = overlayedControlExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                // With no path, the binding's value is the templated parent itself, so the overlay
                // is attached to the control that uses this template.
                AvaloniaObjectExtensions.Bind(overlayWindowHolder, OverlayBehavior.OverlayedControlProperty, overlayedControlBinding);
                // Content="{Binding RelativeSource={RelativeSource TemplatedParent}, Converter={x:Static ToControlContainerConverter.Instance}}"
                var contentExtension = new ReflectionBindingExtension();
                context.PushParent(contentExtension);
                context.ProvideTargetProperty = XamlIlHelpers.RelativeSourceProperty();
                contentExtension.RelativeSource = new RelativeSourceExtension(RelativeSourceMode.TemplatedParent).ProvideValue(context);
                context.ProvideTargetProperty = null;
                // Content uses the same templated parent as its source but passes it through
                // ToControlContainerConverter first.
                contentExtension.Converter = ToControlContainerConverter.Instance;
                context.PopParent();
                context.ProvideTargetProperty = OverlayBehavior.ContentProperty;
                var contentBinding = contentExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                // Content is set through SetOverlayContent, which sets Template priority on the
                // binding before it is bound.
                XamlDynamicSetters.SetOverlayContent(overlayWindowHolder, BindingPriority.Template, contentBinding);
                // IsOpen = ShowCompass of the templated parent OR its CurrentSplitterPosition is not null
                var isOpenBinding = new MultiBinding();
                context.PushParent(isOpenBinding);
                isOpenBinding.Converter = OrConverter.Instance;
                // {Binding ShowCompass, RelativeSource={RelativeSource TemplatedParent}}
                var showCompassExtension = new ReflectionBindingExtension();
                context.PushParent(showCompassExtension);
                // Path=ShowCompass
                showCompassExtension.Path = "ShowCompass";
                context.ProvideTargetProperty = XamlIlHelpers.RelativeSourceProperty();
                showCompassExtension.RelativeSource = new RelativeSourceExtension(RelativeSourceMode.TemplatedParent).ProvideValue(context);
                context.ProvideTargetProperty = null;
                context.PopParent();
                // The child is provided for MultiBinding.Bindings, not for an Avalonia property,
                // because it ends up in that collection.
                context.ProvideTargetProperty = XamlIlHelpers.BindingsProperty();
                var showCompassBinding = showCompassExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                isOpenBinding.Bindings.Add(showCompassBinding);
                // {Binding (np:GridPartsResizeBehavior.CurrentSplitterPosition), RelativeSource={RelativeSource TemplatedParent}, Converter={x:Static ObjectConverters.IsNotNull}}
                var splitterPositionExtension = new ReflectionBindingExtension();
                context.PushParent(splitterPositionExtension);
                // The parenthesised np-prefixed name is an attached-property path; the type in it
                // is resolved through the context, which drops the prefix and looks the name up in
                // its namespace list.
                splitterPositionExtension.Path = "(np:GridPartsResizeBehavior.CurrentSplitterPosition)";
                context.ProvideTargetProperty = XamlIlHelpers.RelativeSourceProperty();
                splitterPositionExtension.RelativeSource = new RelativeSourceExtension(RelativeSourceMode.TemplatedParent).ProvideValue(context);
                context.ProvideTargetProperty = null;
                // IsNotNull turns the splitter position into a bool: true whenever a position is
                // set, false when it is null.
                splitterPositionExtension.Converter = ObjectConverters.IsNotNull;
                context.PopParent();
                context.ProvideTargetProperty = XamlIlHelpers.BindingsProperty();
                var splitterPositionBinding = splitterPositionExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                isOpenBinding.Bindings.Add(splitterPositionBinding);
                // Pops the MultiBinding, returning the stack to the overlay holder before IsOpen
                // is bound.
                context.PopParent();
                AvaloniaObjectExtensions.Bind(overlayWindowHolder, OverlayBehavior.IsOpenProperty, isOpenBinding);
                var dropPanelTemplate = new DataTemplate();
                context.PushParent(dropPanelTemplate);
                // BuildDropPanelContent does not run now; it runs under this context each time the
                // overlay applies the template.
                dropPanelTemplate.Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<Control>(BuildDropPanelContent, context);
                context.PopParent();
                overlayWindowHolder.SetValue(OverlayBehavior.ContentTemplateProperty, dropPanelTemplate, BindingPriority.Template);
                // SelectGroup sits inside the overlay holder as a faint aqua layer whose
                // visibility follows the templated parent's ShowGroupBoundaries attached property.
                var selectGroup = new Grid();
                selectGroup.BeginInit();
                overlayWindowHolder.Children.Add(selectGroup);
                context.PushParent(selectGroup);
                selectGroup.Name = "SelectGroup";
                context.AvaloniaNameScope.Register("SelectGroup", selectGroup);
                // Background="Aqua"
                selectGroup.SetValue(Panel.BackgroundProperty, new ImmutableSolidColorBrush(0xff00ffff), BindingPriority.Template);
                // Opacity="0.1"
                selectGroup.SetValue(Visual.OpacityProperty, 0.1d, BindingPriority.Template);
                // IsVisible="{Binding (np:DockAttachedProperties.ShowGroupBoundaries), RelativeSource={RelativeSource TemplatedParent}}"
                var showGroupBoundariesExtension = new ReflectionBindingExtension();
                context.PushParent(showGroupBoundariesExtension);
                showGroupBoundariesExtension.Path = "(np:DockAttachedProperties.ShowGroupBoundaries)";
                context.ProvideTargetProperty = XamlIlHelpers.RelativeSourceProperty();
                showGroupBoundariesExtension.RelativeSource = new RelativeSourceExtension(RelativeSourceMode.TemplatedParent).ProvideValue(context);
                context.ProvideTargetProperty = null;
                context.PopParent();
                context.ProvideTargetProperty = Visual.IsVisibleProperty;
                var showGroupBoundariesBinding = showGroupBoundariesExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(selectGroup, Visual.IsVisibleProperty, showGroupBoundariesBinding);
                // The pops unwind in reverse order of the pushes, first SelectGroup, then the
                // overlay holder, then the root panel, and each pop comes before the EndInit of
                // the same element.
                context.PopParent();
                selectGroup.EndInit();
                context.PopParent();
                overlayWindowHolder.EndInit();
                context.PopParent();
                rootPanel.EndInit();
                return rootPanel;
            }
            
            /// <summary>
            /// Returns a Grid holding a DropPanelWithCompass; its bindings name no source or
            /// RelativeSource, so they read from the drop panel's data context, each through that
            /// context's Control member.
            /// </summary>
            public static object BuildDropPanelContent(IServiceProvider serviceProvider)
            {
                var context = CreateContext(serviceProvider);
                var rootGrid = new Grid();
                context.IntermediateRoot = rootGrid;
                rootGrid.BeginInit();
                context.PushParent(rootGrid);
                var dropPanel = new DropPanelWithCompass();
                dropPanel.BeginInit();
                rootGrid.Children.Add(dropPanel);
                // These binding extensions are not pushed on the stack, because none of them holds
                // a nested extension.
                context.PushParent(dropPanel);
                // np:GridPartsResizeBehavior.CurrentSplitterPosition="{Binding Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition)}"
                var splitterPositionExtension = new ReflectionBindingExtension();
                splitterPositionExtension.Path = "Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition)";
                context.ProvideTargetProperty = GridPartsResizeBehavior.CurrentSplitterPositionProperty;
                var splitterPositionBinding = splitterPositionExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                // Copies the splitter position of the data context's Control onto the drop panel
                // itself.
                AvaloniaObjectExtensions.Bind(dropPanel, GridPartsResizeBehavior.CurrentSplitterPositionProperty, splitterPositionBinding);
                // TheOrientation="{Binding Control.TheOrientation}"
                var orientationExtension = new ReflectionBindingExtension();
                orientationExtension.Path = "Control.TheOrientation";
                context.ProvideTargetProperty = DropPanelWithCompass.TheOrientationProperty;
                var orientationBinding = orientationExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(dropPanel, DropPanelWithCompass.TheOrientationProperty, orientationBinding);
                // ShowSeparator="{Binding Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition), Converter={x:Static ObjectConverters.IsNotNull}}"
                var showSeparatorExtension = new ReflectionBindingExtension();
                showSeparatorExtension.Path = "Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition)";
                // ShowSeparator and ShowCompass below read the same path with opposite null tests,
                // so only one of them is true at a time: a null position gives false for the
                // separator and true for the compass, and a set position gives the reverse.
                showSeparatorExtension.Converter = ObjectConverters.IsNotNull;
                context.ProvideTargetProperty = DropPanelWithCompass.ShowSeparatorProperty;
                var showSeparatorBinding = showSeparatorExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(dropPanel, DropPanelWithCompass.ShowSeparatorProperty, showSeparatorBinding);
                // ShowCompass="{Binding Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition), Converter={x:Static ObjectConverters.IsNull}}"
                var showCompassExtension = new ReflectionBindingExtension();
                showCompassExtension.Path = "Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition)";
                showCompassExtension.Converter = ObjectConverters.IsNull;
                context.ProvideTargetProperty = DropPanelWithCompass.ShowCompassProperty;
                var showCompassBinding = showCompassExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(dropPanel, DropPanelWithCompass.ShowCompassProperty, showCompassBinding);
                // ShowHull="{Binding Control.IsGroupLocked}"
                var showHullExtension = new ReflectionBindingExtension("Control.IsGroupLocked");
                context.ProvideTargetProperty = DropPanelWithCompass.ShowHullProperty;
                var showHullBinding = showHullExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                // ShowHull, AllowHorizontalDocking and AllowVerticalDocking all follow
                // IsGroupLocked directly, while AllowCenterDocking takes its negation.
                AvaloniaObjectExtensions.Bind(dropPanel, DropPanelWithCompass.ShowHullProperty, showHullBinding);
                // AllowHorizontalDocking="{Binding Control.IsGroupLocked}"
                var allowHorizontalDockingExtension = new ReflectionBindingExtension("Control.IsGroupLocked");
                context.ProvideTargetProperty = DropPanelWithCompass.AllowHorizontalDockingProperty;
                var allowHorizontalDockingBinding = allowHorizontalDockingExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(dropPanel, DropPanelWithCompass.AllowHorizontalDockingProperty, allowHorizontalDockingBinding);
                // AllowVerticalDocking="{Binding Control.IsGroupLocked}"
                var allowVerticalDockingExtension = new ReflectionBindingExtension("Control.IsGroupLocked");
                context.ProvideTargetProperty = DropPanelWithCompass.AllowVerticalDockingProperty;
                var allowVerticalDockingBinding = allowVerticalDockingExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(dropPanel, DropPanelWithCompass.AllowVerticalDockingProperty, allowVerticalDockingBinding);
                // AllowCenterDocking="{Binding Control.IsGroupLocked, Converter={x:Static BoolConverters.Not}}"
                var allowCenterDockingExtension = new ReflectionBindingExtension("Control.IsGroupLocked");
                // BoolConverters.Not inverts the flag: when IsGroupLocked is true, center docking
                // is off and the three properties above are on.
                allowCenterDockingExtension.Converter = BoolConverters.Not;
                context.ProvideTargetProperty = DropPanelWithCompass.AllowCenterDockingProperty;
                var allowCenterDockingBinding = allowCenterDockingExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(dropPanel, DropPanelWithCompass.AllowCenterDockingProperty, allowCenterDockingBinding);
                // Pops the drop panel and then the grid, leaving the stack as it was before this
                // method ran.
                context.PopParent();
                dropPanel.EndInit();
                context.PopParent();
                rootGrid.EndInit();
                return rootGrid;
            }
            
            /// <summary>
            /// A smaller form of the overlay: here OverlayBehavior sits on the root panel itself,
            /// which has no header row, and IsOpen follows only ShowCompass, without the
            /// splitter-position test.
            /// </summary>
            public static object BuildOverlayTemplate(IServiceProvider serviceProvider)
            {
                var context = CreateContext(serviceProvider);
                var rootPanel = new Grid();
                context.IntermediateRoot = rootPanel;
                rootPanel.BeginInit();
                context.PushParent(rootPanel);
                // Name
                rootPanel.Name = "PART_RootPanel";
                context.AvaloniaNameScope.Register("PART_RootPanel", rootPanel);
                // Background="{TemplateBinding Background}"
                var backgroundBinding = new Avalonia.Data.TemplateBinding(TemplatedControl.BackgroundProperty);
                // The panel's background follows the Background of the templated control.
                AvaloniaObjectExtensions.Bind(rootPanel, Panel.BackgroundProperty, backgroundBinding.ProvideValue());
                // IsOpen="{Binding ShowCompass, RelativeSource={RelativeSource TemplatedParent}}"
                var isOpenExtension = new ReflectionBindingExtension();
                // The same push, nested evaluation and pop sequence as in BuildRootPanel, with
                // Path set first so that the binding reads ShowCompass from the templated parent.
                context.PushParent(isOpenExtension);
                // Path=ShowCompass
                isOpenExtension.Path = "ShowCompass";
                context.ProvideTargetProperty = XamlIlHelpers.RelativeSourceProperty();
                isOpenExtension.RelativeSource = new RelativeSourceExtension(RelativeSourceMode.TemplatedParent).ProvideValue(context);
                context.ProvideTargetProperty = null;
                context.PopParent();
                context.ProvideTargetProperty = OverlayBehavior.IsOpenProperty;
                var isOpenBinding = isOpenExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(rootPanel, OverlayBehavior.IsOpenProperty, isOpenBinding);
                // Content="{Binding RelativeSource={RelativeSource TemplatedParent}, Converter={x:Static ToControlContainerConverter.Instance}}"
                var contentExtension = new ReflectionBindingExtension();
                context.PushParent(contentExtension);
                context.ProvideTargetProperty = XamlIlHelpers.RelativeSourceProperty();
                contentExtension.RelativeSource = new RelativeSourceExtension(RelativeSourceMode.TemplatedParent).ProvideValue(context);
                context.ProvideTargetProperty = null;
                contentExtension.Converter = ToControlContainerConverter.Instance;
                context.PopParent();
                context.ProvideTargetProperty = OverlayBehavior.ContentProperty;
                var contentBinding = contentExtension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                // Content is produced by the same converter and Template priority as the overlay
                // in BuildRootPanel.
                XamlDynamicSetters.SetOverlayContent(rootPanel, BindingPriority.Template, contentBinding);
                var dropPanelTemplate = new DataTemplate();
                context.PushParent(dropPanelTemplate);
                // Reuses BuildDropPanelContent as deferred content, so both overlays build
                // identical drop panels.
                dropPanelTemplate.Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<Control>(BuildDropPanelContent, context);
                context.PopParent();
                rootPanel.SetValue(OverlayBehavior.ContentTemplateProperty, dropPanelTemplate, BindingPriority.Template);
                context.PopParent();
                rootPanel.EndInit();
                return rootPanel;
            }
        }
    }
}
#pragma warning restore 1591
