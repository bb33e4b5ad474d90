/*
 * Builds in code two visual pieces for a button-like templated control: a layered grid and a
 * content presenter. BuildBorderTemplate stacks a background border, a placeholder whose template
 * comes from the templated parent, and an overlay border whose opacity follows pointer-over and
 * pressed state. BuildContentPresenter makes a presenter that takes its content, content template
 * and alignment from the nearest ContentControl ancestor. Both use the service provider to resolve
 * static resources by key, and BuildBorderTemplate also registers its named parts in a name scope
 * when the provider offers one.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using NP.Ava.Visuals.Controls;
namespace CompiledAvaloniaXaml {
    public partial class ControlTemplates
    {
        private partial class TemplateBuilders
        {
            /// <summary>
            /// Children are added to the grid in order, so each later child draws above the earlier
            /// ones: background first, then the placeholder, then the opacity overlay on top.
            /// </summary>
            static public object BuildBorderTemplate(IServiceProvider prov)
            {
                // With no INameScope from the provider, nameScope is null and the Register calls
                // are skipped, so the parts keep their names but can't be found through the scope.
                var nameScope = prov.GetService(typeof(INameScope)) as INameScope;
                var grid = new Grid();

                var backgroundBorder = new Border();
                grid.Children.Add(backgroundBorder);
                backgroundBorder.Name = "BackgroundBorder";
                nameScope?.Register("BackgroundBorder", backgroundBorder);
                backgroundBorder.Bind(Border.BackgroundProperty, new TemplateBinding(TemplatedControl.BackgroundProperty));
                backgroundBorder.Bind(Border.BorderThicknessProperty, new TemplateBinding(TemplatedControl.BorderThicknessProperty));
                backgroundBorder.Bind(Border.CornerRadiusProperty, new TemplateBinding(TemplatedControl.CornerRadiusProperty));
                backgroundBorder.SetValue(InputElement.FocusableProperty, false, BindingPriority.Template);
                // The border brush combines two inputs from the templated parent through the
                // BorderBrushConverter resource: BorderBrush as it is, and IsFocused after
                // FocusedBorderBrushConverter has mapped it.
                backgroundBorder.Bind(Border.BorderBrushProperty, new MultiBinding
                {
                    Converter = (IMultiValueConverter)new StaticResourceExtension("BorderBrushConverter").ProvideValue(prov),
                    Bindings =
                    {
                        new Binding("BorderBrush")
                        {
                            RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                        },
                        new Binding("IsFocused")
                        {
                            Converter = (IValueConverter)new StaticResourceExtension("FocusedBorderBrushConverter").ProvideValue(prov),
                            RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                        }
                    }
                });

                // The placeholder has no look of its own. Its template comes from the parent's
                // MainPartTemplate attached property, and the parent's Padding becomes its Margin,
                // so it sits inset inside the grid cell.
                var placeHolder = new TemplatedControl();
                grid.Children.Add(placeHolder);
                placeHolder.Name = "PlaceHolder";
                nameScope?.Register("PlaceHolder", placeHolder);
                placeHolder.Bind(TemplatedControl.TemplateProperty, new TemplateBinding(AttachedProperties.MainPartTemplateProperty));
                placeHolder.Bind(Layoutable.MarginProperty, new TemplateBinding(TemplatedControl.PaddingProperty));
                placeHolder.SetValue(InputElement.FocusableProperty, false, BindingPriority.Template);

                // The overlay fills the whole cell with the same corner radius as the background.
                // It is filled with a resource brush, and its opacity alone controls how much of
                // that brush shows.
                var opacityBorder = new Border();
                grid.Children.Add(opacityBorder);
                opacityBorder.Name = "OpacityBorder";
                nameScope?.Register("OpacityBorder", opacityBorder);
                opacityBorder.SetValue(Border.BackgroundProperty, new StaticResourceExtension("MostProminentInvertedBrush").ProvideValue(prov), BindingPriority.Template);
                opacityBorder.SetValue(InputElement.FocusableProperty, false, BindingPriority.Template);
                opacityBorder.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Stretch, BindingPriority.Template);
                opacityBorder.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Stretch, BindingPriority.Template);
                opacityBorder.Bind(Border.CornerRadiusProperty, new TemplateBinding(TemplatedControl.CornerRadiusProperty));
                // Opacity merges IsPointerOver and IsPressed, each first mapped by its own
                // converter, through TheOpacityConverter. The IsPressed binding falls back to the
                // string "0.05" when it can't resolve.
                opacityBorder.Bind(Visual.OpacityProperty, new MultiBinding
                {
                    Converter = (IMultiValueConverter)new StaticResourceExtension("TheOpacityConverter").ProvideValue(prov),
                    Bindings =
                    {
                        new Binding("IsPointerOver")
                        {
                            Converter = (IValueConverter)new StaticResourceExtension("PointerOverOpacityConverter").ProvideValue(prov),
                            RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                        },
                        new Binding("IsPressed")
                        {
                            FallbackValue = "0.05",
                            Converter = (IValueConverter)new StaticResourceExtension("IsPressedOpacityConverter").ProvideValue(prov),
                            RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent)
                        }
                    }
                });

                return grid;
            }

            /// <summary>
            /// Relative ancestor bindings reach the first ContentControl above the presenter, even
            /// when the presenter sits inside another template. A TemplateBinding there would point
            /// at that inner template's parent instead.
            /// </summary>
            static public object BuildContentPresenter(IServiceProvider prov)
            {
                var contentPresenter = new ContentPresenter();

                contentPresenter.Bind(ContentPresenter.ContentProperty, new Binding("Content")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(ContentControl) }
                });
                contentPresenter.Bind(ContentPresenter.ContentTemplateProperty, new Binding("ContentTemplate")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(ContentControl) }
                });
                // The presenter is neither hit-testable nor focusable, so pointer input and focus
                // go to the surrounding control and not to the content.
                contentPresenter.SetValue(InputElement.IsHitTestVisibleProperty, false, BindingPriority.Template);
                contentPresenter.SetValue(InputElement.FocusableProperty, false, BindingPriority.Template);
                // The parent's content alignments become the presenter's own alignment, which
                // places the content inside whatever space the presenter is given.
                contentPresenter.Bind(Layoutable.HorizontalAlignmentProperty, new Binding("HorizontalContentAlignment")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(ContentControl) }
                });
                contentPresenter.Bind(Layoutable.VerticalAlignmentProperty, new Binding("VerticalContentAlignment")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(ContentControl) }
                });

                return contentPresenter;
            }
        }
    }
}
