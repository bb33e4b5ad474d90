/*
 * Builds in code the template content of a drop panel: a root grid that holds a separator preview
 * and a compass panel, each layered over the other. The separator preview's alignment, size and
 * transform are picked by converters from the templated parent's TheOrientation, and it is shifted
 * by the parent's CurrentSplitterPosition attached value. The compass panel is a two-by-two star
 * grid holding five drop side controls and a compass, mostly template-bound to
 * DropPanelWithCompass properties. Path-based bindings all go through CreateBinding, which
 * resolves a ReflectionBindingExtension against a context built from the same service provider.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using NP.Ava.UniDock;
using NP.Ava.Visuals.Converters;

namespace CompiledAvaloniaXaml
{
    public partial class CompiledHeaderStyles
    {
        private partial class DockGroupBuilders
        {
            /// <summary>
            /// Builds the template content of the drop panel:
            /// the separator preview and the compass panel with its drop sides.
            /// </summary>
            public static object BuildCompassPanel(IServiceProvider serviceProvider)
            {
                // The `as` cast yields null when the provider returns no INameScope, and the
                // panel's registration below is then skipped by the null-conditional call.
                var nameScope = serviceProvider.GetService(typeof(INameScope)) as INameScope;

                var rootGrid = new Grid();

                // separator preview
                var separatorGrid = new Grid();
                rootGrid.Children.Add(separatorGrid);
                // The whole separator part, including its preview, is shown only while the
                // parent's ShowSeparator is true.
                separatorGrid.Bind(Visual.IsVisibleProperty, new TemplateBinding(DropPanelWithCompass.ShowSeparatorProperty));

                var separatorPreview = new Grid();
                separatorGrid.Children.Add(separatorPreview);

                // The resource is looked up once, at build time. It is set at Template priority,
                // so a local value set on the element still takes precedence.
                object? previewBackground =
                    new StaticResourceExtension("DockSeparatorPreviewColor").ProvideValue(serviceProvider);
                separatorPreview.SetValue(Panel.BackgroundProperty, previewBackground, BindingPriority.Template);

                // These four bindings together shape the preview as a thin bar. With Horizontal
                // orientation it is aligned left, 4 wide and NaN (auto) high with vertical
                // stretch, giving a full-height vertical bar. With Vertical orientation it is
                // aligned top, 4 high and stretched across the full width.
                separatorPreview.Bind
                (
                    Layoutable.HorizontalAlignmentProperty,
                    CreateBinding
                    (
                        serviceProvider,
                        "TheOrientation",
                        RelativeSourceMode.TemplatedParent,
                        new OrientationToHorizontalAlignmentConverter
                        {
                            HorizontalValue = HorizontalAlignment.Left,
                            VerticalValue = HorizontalAlignment.Stretch
                        }
                    )
                );

                separatorPreview.Bind
                (
                    Layoutable.VerticalAlignmentProperty,
                    CreateBinding
                    (
                        serviceProvider,
                        "TheOrientation",
                        RelativeSourceMode.TemplatedParent,
                        new OrientationToVerticalAlignmentConverter
                        {
                            HorizontalValue = VerticalAlignment.Stretch,
                            VerticalValue = VerticalAlignment.Top
                        }
                    )
                );

                separatorPreview.Bind
                (
                    Layoutable.WidthProperty,
                    CreateBinding
                    (
                        serviceProvider,
                        "TheOrientation",
                        RelativeSourceMode.TemplatedParent,
                        new OrientationToDoubleConverter
                        {
                            HorizontalValue = 4d,
                            VerticalValue = double.NaN
                        }
                    )
                );

                separatorPreview.Bind
                (
                    Layoutable.HeightProperty,
                    CreateBinding
                    (
                        serviceProvider,
                        "TheOrientation",
                        RelativeSourceMode.TemplatedParent,
                        new OrientationToDoubleConverter
                        {
                            HorizontalValue = double.NaN,
                            VerticalValue = 4d
                        }
                    )
                );

                // One transform per orientation moves the bar along its free axis only. With
                // Horizontal orientation and a splitter position of 120, the bar at the left edge
                // is shifted 120 to the right and not at all vertically.
                var horizontalTranslate = new TranslateTransform();
                horizontalTranslate.Bind
                (
                    TranslateTransform.XProperty,
                    CreateBinding
                    (
                        serviceProvider,
                        "(np:GridPartsResizeBehavior.CurrentSplitterPosition)",
                        RelativeSourceMode.TemplatedParent
                    )
                );
                horizontalTranslate.SetValue(TranslateTransform.YProperty, 0d, BindingPriority.Template);

                // Mirror of the horizontal transform: X is pinned to 0 and Y follows the splitter
                // position, moving the top-aligned bar down.
                var verticalTranslate = new TranslateTransform();
                verticalTranslate.SetValue(TranslateTransform.XProperty, 0d, BindingPriority.Template);
                verticalTranslate.Bind
                (
                    TranslateTransform.YProperty,
                    CreateBinding
                    (
                        serviceProvider,
                        "(np:GridPartsResizeBehavior.CurrentSplitterPosition)",
                        RelativeSourceMode.TemplatedParent
                    )
                );

                // Both transforms exist up front with live bindings. The converter only chooses
                // which instance becomes the RenderTransform, so a change of orientation swaps
                // transforms instead of rebuilding them.
                separatorPreview.Bind
                (
                    Visual.RenderTransformProperty,
                    CreateBinding
                    (
                        serviceProvider,
                        "TheOrientation",
                        RelativeSourceMode.TemplatedParent,
                        new OrientationToTransformConverter
                        {
                            HorizontalValue = horizontalTranslate,
                            VerticalValue = verticalTranslate
                        }
                    )
                );

                // compass panel
                var compassPanel = new Grid();
                rootGrid.Children.Add(compassPanel);
                // The name is both set and registered so the panel can be looked up as
                // "CompassPanel" in the template's name scope.
                compassPanel.Name = "CompassPanel";
                nameScope?.Register("CompassPanel", compassPanel);

                // Two equal star rows and two equal star columns split the panel into quadrants.
                // The side controls below combine these by spans into halves: top takes row 0,
                // bottom row 1, left column 0, right column 1, and center covers all four cells.
                var rowDefinitions = new RowDefinitions();
                rowDefinitions.Capacity = 2;
                rowDefinitions.Add(new RowDefinition(new GridLength(1d, GridUnitType.Star)));
                rowDefinitions.Add(new RowDefinition(new GridLength(1d, GridUnitType.Star)));
                compassPanel.RowDefinitions = rowDefinitions;

                var columnDefinitions = new ColumnDefinitions();
                columnDefinitions.Capacity = 2;
                columnDefinitions.Add(new ColumnDefinition(new GridLength(1d, GridUnitType.Star)));
                columnDefinitions.Add(new ColumnDefinition(new GridLength(1d, GridUnitType.Star)));
                compassPanel.ColumnDefinitions = columnDefinitions;

                // The panel, with all sides and the compass, is visible only while the parent's
                // ShowCompass is true.
                compassPanel.Bind(Visual.IsVisibleProperty, new TemplateBinding(DropPanelWithCompass.ShowCompassProperty));

                // Children are added in drawing order. Center goes first so the half-panel sides
                // draw above it, and the compass, added last, draws above every side.
                var centerSide = AddDropDockSide(compassPanel, DockKind.Center);
                centerSide.SetValue(Grid.RowSpanProperty, 2, BindingPriority.Template);
                centerSide.SetValue(Grid.ColumnSpanProperty, 2, BindingPriority.Template);
                BindDockSide(centerSide);

                // Row defaults to 0, so only the column span is needed to make this the upper
                // half.
                var topSide = AddDropDockSide(compassPanel, DockKind.Top);
                topSide.SetValue(Grid.ColumnSpanProperty, 2, BindingPriority.Template);
                BindDockSide(topSide);

                var bottomSide = AddDropDockSide(compassPanel, DockKind.Bottom);
                bottomSide.SetValue(Grid.RowProperty, 1, BindingPriority.Template);
                bottomSide.SetValue(Grid.ColumnSpanProperty, 2, BindingPriority.Template);
                BindDockSide(bottomSide);

                // Column defaults to 0, so spanning both rows makes this the left half.
                var leftSide = AddDropDockSide(compassPanel, DockKind.Left);
                leftSide.SetValue(Grid.RowSpanProperty, 2, BindingPriority.Template);
                BindDockSide(leftSide);

                var rightSide = AddDropDockSide(compassPanel, DockKind.Right);
                rightSide.SetValue(Grid.RowSpanProperty, 2, BindingPriority.Template);
                rightSide.SetValue(Grid.ColumnProperty, 1, BindingPriority.Template);
                BindDockSide(rightSide);

                // The compass covers the whole grid, but its bound alignments decide where inside
                // that area it actually sits.
                var compass = new DockCompass();
                compassPanel.Children.Add(compass);
                compass.SetValue(Grid.RowSpanProperty, 2, BindingPriority.Template);
                compass.SetValue(Grid.ColumnSpanProperty, 2, BindingPriority.Template);
                compass.Bind(Visual.IsVisibleProperty, new TemplateBinding(DropPanelWithCompass.IsCompassVisibleProperty));
                compass.Bind(Layoutable.HorizontalAlignmentProperty, new TemplateBinding(DropPanelWithCompass.CompassHorizontalAlignmentProperty));
                compass.Bind(Layoutable.VerticalAlignmentProperty, new TemplateBinding(DropPanelWithCompass.CompassVerticalAlignmentProperty));
                compass.Bind(DockCompass.ShowHullProperty, new TemplateBinding(DropPanelWithCompass.ShowHullProperty));
                compass.Bind(DockCompass.AllowCenterDockingProperty, new TemplateBinding(DropPanelWithCompass.AllowCenterDockingProperty));
                compass.Bind(DockCompass.AllowHorizontalDockingProperty, new TemplateBinding(DropPanelWithCompass.AllowHorizontalDockingProperty));
                compass.Bind(DockCompass.AllowVerticalDockingProperty, new TemplateBinding(DropPanelWithCompass.AllowVerticalDockingProperty));

                // TwoWay lets a side chosen on the compass flow back to the templated parent's
                // DockSide, which the side controls read through their template bindings.
                compass.Bind
                (
                    DockAttachedProperties.DockSideProperty,
                    CreateBinding
                    (
                        serviceProvider,
                        "DockSide",
                        RelativeSourceMode.TemplatedParent,
                        mode: BindingMode.TwoWay
                    )
                );

                // Pointer detection is on only when both inputs are true: the templated parent is
                // visible and the compass itself (Self source) is attached. If either input is
                // false, it is off.
                var pointerDetectionBinding = new MultiBinding
                {
                    Converter = BoolConverters.And
                };
                pointerDetectionBinding.Bindings.Add
                (
                    CreateBinding
                    (
                        serviceProvider,
                        "IsVisible",
                        RelativeSourceMode.TemplatedParent,
                        mode: BindingMode.OneWay
                    )
                );
                pointerDetectionBinding.Bindings.Add
                (
                    CreateBinding
                    (
                        serviceProvider,
                        "IsAttached",
                        RelativeSourceMode.Self,
                        mode: BindingMode.OneWay
                    )
                );
                compass.Bind(DockCompass.StartOrEndPointerDetectionProperty, pointerDetectionBinding);

                return rootGrid;
            }

            /// <summary>
            /// The control is added to the panel, tagged with the side it represents, and returned
            /// so the caller can set its grid row, column and spans.
            /// </summary>
            private static DropDockSideControl AddDropDockSide(Panel panel, DockKind dockSide)
            {
                var dropDockSide = new DropDockSideControl();
                panel.Children.Add(dropDockSide);
                dropDockSide.SelectDockSide = dockSide;

                return dropDockSide;
            }

            /// <summary>
            /// Every side control gets the same template binding, so each one sees the parent's
            /// current DockSide and can compare it with its own SelectDockSide.
            /// </summary>
            private static void BindDockSide(DropDockSideControl dropDockSide)
            {
                dropDockSide.Bind
                (
                    DockAttachedProperties.DockSideProperty,
                    new TemplateBinding(DropPanelWithCompass.DockSideProperty)
                );
            }

            /// <summary>
            /// With no converter the value is passed through unchanged. BindingMode.Default leaves
            /// the mode to the target property. The path may use attached-property syntax such as
            /// "(np:GridPartsResizeBehavior.CurrentSplitterPosition)", so the prefix must be
            /// resolvable from the context built from the provider.
            /// </summary>
            private static IBinding CreateBinding
            (
                IServiceProvider serviceProvider,
                string path,
                RelativeSourceMode relativeSourceMode,
                IValueConverter? converter = null,
                BindingMode mode = BindingMode.Default)
            {
                var bindingExtension = new ReflectionBindingExtension(path)
                {
                    RelativeSource = new RelativeSource(relativeSourceMode),
                    Converter = converter,
                    Mode = mode
                };

                // The extension is resolved against the context returned by CreateContext for this
                // provider, not against the raw provider, and its result is returned as the
                // binding.
                return bindingExtension.ProvideValue(CreateContext(serviceProvider));
            }
        }
    }
}
