/*
 * Builds, in code, the visual tree of a tabbed dock group's control template and returns its root
 * Border. The border forwards the templated control's margin, brush, thickness, background and
 * alignment, and holds a two-row grid: the top row holds a draggable header and a thin separator,
 * and the bottom row holds a dock panel with the tab strip and a three-by-three content grid. The
 * selected item's content is shown in the centre cell, and a holder grid over that same cell hosts
 * a compass overlay while ShowCompass is true. Named parts are registered in the name scope taken
 * from the provider. Three nested templates are built lazily through deferred factories that reuse
 * the same provider.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using NP.Ava.UniDock;
using NP.Ava.Visuals.Behaviors;
using NP.Ava.Visuals.Converters;

namespace CompiledAvaloniaXaml
{
    public partial class CompiledHeaderStyles
    {
        private partial class DockGroupBuilders
        {
            /// <summary>
            /// The name scope is null when the provider is null or offers no INameScope; the ?.
            /// calls then skip registration, and the parts are only named.
            /// </summary>
            public static object BuildDockItem(IServiceProvider provider)
            {
                INameScope nameScope = provider?.GetService(typeof(INameScope)) as INameScope;

                Border border = new Border();

                // TemplateBindings forward the templated control's own properties, so setting
                // Margin, BorderBrush and the rest on the dock group applies to this border.
                border.Bind(Layoutable.MarginProperty, new TemplateBinding(Layoutable.MarginProperty));
                border.Bind(Border.BorderBrushProperty, new TemplateBinding(TemplatedControl.BorderBrushProperty));
                border.Bind(Border.BorderThicknessProperty, new TemplateBinding(TemplatedControl.BorderThicknessProperty));
                border.Bind(Border.BackgroundProperty, new TemplateBinding(TemplatedControl.BackgroundProperty));
                border.Bind(Layoutable.HorizontalAlignmentProperty, new TemplateBinding(Layoutable.HorizontalAlignmentProperty));
                border.Bind(Layoutable.VerticalAlignmentProperty, new TemplateBinding(Layoutable.VerticalAlignmentProperty));

                Grid rootGrid = new Grid();
                border.Child = rootGrid;

                // Row 0 sizes to the header and row 1 takes all remaining height (star weight 1);
                // Capacity only presizes the list for the two adds.
                RowDefinitions rootRows = new RowDefinitions();
                rootRows.Capacity = 2;
                rootRows.Add(new RowDefinition(0, GridUnitType.Auto));
                rootRows.Add(new RowDefinition(1, GridUnitType.Star));
                rootGrid.RowDefinitions = rootRows;

                Grid headerGrid = new Grid();
                // No Grid.Row is set on headerGrid, so it stays in row 0.
                rootGrid.Children.Add(headerGrid);

                RowDefinitions headerRows = new RowDefinitions();
                headerRows.Capacity = 2;
                headerRows.Add(new RowDefinition(0, GridUnitType.Auto));
                headerRows.Add(new RowDefinition(0, GridUnitType.Auto));
                headerGrid.RowDefinitions = headerRows;

                // When ShowHeader is false the hidden header grid takes no space, so the Auto row
                // shrinks to zero and row 1 gets the whole height.
                headerGrid.Bind(Visual.IsVisibleProperty, new Binding("ShowHeader")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                });

                DockItemHeaderControl header = new DockItemHeaderControl();
                headerGrid.Children.Add(header);

                header.Name = "Header";
                nameScope?.Register("Header", header);

                // An empty-path binding makes the header's DataContext the templated parent
                // itself, so the header's own bindings resolve against the dock group.
                header.Bind(StyledElement.DataContextProperty, new Binding()
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                });

                header.Bind(TemplatedControl.BackgroundProperty, new Binding("HeaderBackground")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                });

                header.Bind(TemplatedControl.ForegroundProperty, new Binding("HeaderForeground")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                });

                // These values are set at template priority, so a value set locally on the header
                // takes precedence over them; the header's height is fixed at 22.
                header.SetValue(DragHeaderBehavior.IsSetProperty, true, BindingPriority.Template);
                header.SetValue(Layoutable.HeightProperty, 22d, BindingPriority.Template);

                // The buttons template's content is built later by BuildHeaderPanel each time the
                // template is applied, using the same provider.
                ControlTemplate buttonsTemplate = new ControlTemplate();
                buttonsTemplate.Content =
                    XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<Control>(BuildHeaderPanel, provider);
                header.SetValue(DockItemHeaderControl.ButtonsTemplateProperty, buttonsTemplate, BindingPriority.Template);

                Grid separator = new Grid();
                headerGrid.Children.Add(separator);

                separator.Name = "Separator";
                nameScope?.Register("Separator", separator);
                // The separator sits in the header grid's second Auto row, directly under the
                // header, with a fixed height of 2.
                separator.SetValue(Grid.RowProperty, 1, BindingPriority.Template);
                separator.SetValue(Layoutable.HeightProperty, 2d, BindingPriority.Template);

                DockPanel dockPanel = new DockPanel();
                rootGrid.Children.Add(dockPanel);

                // The dock panel fills root row 1, the star row below the header.
                dockPanel.SetValue(Grid.RowProperty, 1, BindingPriority.Template);

                DockTabsPresenter tabPresenter = new DockTabsPresenter();
                dockPanel.Children.Add(tabPresenter);

                tabPresenter.Name = "PART_DockTabsPresenter";
                nameScope?.Register("PART_DockTabsPresenter", tabPresenter);

                // Tab dragging is on only while AllowTabDocking is true on the templated parent.
                tabPresenter.Bind(DragTabBehavior.IsSetProperty,
                    new TemplateBinding(TabbedDockGroup.AllowTabDockingProperty));

                tabPresenter.Bind(DockAttachedProperties.TheDockManagerProperty, new Binding("TheDockManager")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                });

                // TabStripPlacement decides which edge the tab strip docks to; contentGrid is
                // added last, so with DockPanel's default LastChildFill it takes the space left
                // over.
                tabPresenter.Bind(DockPanel.DockProperty,
                    new TemplateBinding(TabbedDockGroup.TabStripPlacementProperty));

                // When the strip docks to the left or right, Top keeps it at the upper edge
                // instead of stretching it over the full height.
                tabPresenter.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Top, BindingPriority.Template);

                tabPresenter.Bind(ItemsControl.ItemsSourceProperty, new Binding("Items")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                });

                // The panel that lays out the tabs is created by BuildTabOrientationPanel when the
                // presenter builds its items panel.
                ItemsPanelTemplate itemsPanelTemplate = new ItemsPanelTemplate();
                itemsPanelTemplate.Content =
                    XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<Control>(BuildTabOrientationPanel, provider);
                tabPresenter.SetValue(ItemsControl.ItemsPanelProperty, itemsPanelTemplate, BindingPriority.Template);

                Grid contentGrid = new Grid();
                dockPanel.Children.Add(contentGrid);

                // Three rows and three columns give Auto edges around a star centre cell (1,1),
                // which holds the content.
                contentGrid.RowDefinitions.Add(new RowDefinition(0, GridUnitType.Auto));
                contentGrid.RowDefinitions.Add(new RowDefinition(1, GridUnitType.Star));
                contentGrid.RowDefinitions.Add(new RowDefinition(0, GridUnitType.Auto));

                contentGrid.ColumnDefinitions.Add(new ColumnDefinition(0, GridUnitType.Auto));
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition(1, GridUnitType.Star));
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition(0, GridUnitType.Auto));

                Grid tabSeparator = new Grid();
                // No row or column is set, so the tab separator occupies the top-left cell (0,0).
                contentGrid.Children.Add(tabSeparator);

                tabSeparator.Name = "PART_TabSeparator";
                nameScope?.Register("PART_TabSeparator", tabSeparator);

                tabSeparator.Bind(Panel.BackgroundProperty, new TemplateBinding(TabbedDockGroup.TabSeparatorBackgroundProperty));

                // The converter turns the templated parent's NumberDockChildren count into the
                // separator's visibility.
                var binding = new Binding("NumberDockChildren")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent),
                    Converter = IntConverters.IsPositiveConverter
                };

                tabSeparator.Bind(Visual.IsVisibleProperty, binding);

                DockContentPresenter dockContentPresenter = new DockContentPresenter();
                contentGrid.Children.Add(dockContentPresenter);

                dockContentPresenter.SetValue(Grid.RowProperty, 1, BindingPriority.Template);
                dockContentPresenter.SetValue(Grid.ColumnProperty, 1, BindingPriority.Template);

                dockContentPresenter.Name = "PART_SelectedContentHost";
                nameScope?.Register("PART_SelectedContentHost", dockContentPresenter);

                // The dock group's Padding becomes the presenter's margin, which insets the
                // content inside the centre cell.
                dockContentPresenter.Bind(Layoutable.MarginProperty, new TemplateBinding(TemplatedControl.PaddingProperty));

                // Content reaches the presenter in two hops: OwningDockItem follows the group's
                // SelectedItem, and the Self bindings below read Content and ContentTemplate from
                // OwningDockItem. Selecting another tab therefore swaps the displayed content, and
                // a null SelectedItem leaves both paths without a value.
                dockContentPresenter.Bind(DockContentPresenter.OwningDockItemProperty, new Binding("SelectedItem")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                });

                // The DockDataContext path goes through SelectedItem directly rather than through
                // OwningDockItem.
                dockContentPresenter.Bind(DockContentPresenter.DockDataContextProperty, new Binding("SelectedItem.DockDataContext")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                });

                dockContentPresenter.Bind(ContentPresenter.ContentProperty, new Binding("OwningDockItem.Content")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.Self)
                });

                dockContentPresenter.Bind(ContentPresenter.ContentTemplateProperty, new Binding("OwningDockItem.ContentTemplate")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.Self)
                });

                dockContentPresenter.Bind(ContentPresenter.HorizontalContentAlignmentProperty,
                    new TemplateBinding(TabbedDockGroup.HorizontalContentAlignmentProperty));

                dockContentPresenter.Bind(ContentPresenter.VerticalContentAlignmentProperty,
                    new TemplateBinding(TabbedDockGroup.VerticalContentAlignmentProperty));

                // Added after the presenter and placed in the same cell (1,1), the holder covers
                // exactly the content area.
                Grid overlayWindowHolder = new Grid();
                contentGrid.Children.Add(overlayWindowHolder);

                overlayWindowHolder.Name = "PART_OverlayWindowHolder";
                nameScope?.Register("PART_OverlayWindowHolder", overlayWindowHolder);

                overlayWindowHolder.SetValue(Grid.RowProperty, 1, BindingPriority.Template);
                overlayWindowHolder.SetValue(Grid.ColumnProperty, 1, BindingPriority.Template);

                // With an empty path and Self, the control being overlaid is the holder itself.
                overlayWindowHolder.Bind(OverlayBehavior.OverlayedControlProperty, new Binding()
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.Self)
                });

                // The overlay opens and closes with the templated parent's ShowCompass.
                overlayWindowHolder.Bind(OverlayBehavior.IsOpenProperty, new Binding("ShowCompass")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                });

                // The overlay's content is the dock group itself, which compassTemplate renders.
                overlayWindowHolder.Bind(OverlayBehavior.ContentProperty, new Binding()
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                });

                // The compass template's content is built lazily by BuildDropPanelContent with the
                // same provider.
                DataTemplate compassTemplate = new DataTemplate();
                compassTemplate.Content =
                    XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<Control>(BuildDropPanelContent, provider);
                overlayWindowHolder.SetValue(OverlayBehavior.ContentTemplateProperty, compassTemplate, BindingPriority.Template);

                // The border is the template root, and every other part is nested beneath it.
                return border;
            }
        }
    }
}
