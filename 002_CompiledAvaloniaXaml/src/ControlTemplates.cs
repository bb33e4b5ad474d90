/*
 * Builds Avalonia control templates in code, each returning the root of a new visual tree: a
 * labeled control, a content presenter and a combo box. The content presenter and combo box
 * builders get a context from CreateContext, set its IntermediateRoot to their root element, and
 * register named parts in its AvaloniaNameScope. Most properties are either template-bound to the
 * templated parent, set at Template priority, or, in the combo box, bound through ComboBoxBinding
 * to the enclosing ComboBox. The labeled control builder uses no context and registers no names.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using NP.Ava.Visuals.Behaviors;
using NP.Ava.Visuals.Controls;

namespace CompiledAvaloniaXaml
{
    public partial class ControlTemplates
    {
        private partial class TemplateBuilders
        {
            /// <summary>
            /// Each call returns a new binding whose source is the nearest ancestor of type
            /// ComboBox. BindingMode.Default leaves the target property's own default mode in
            /// effect unless the caller passes one, as the popup's IsOpen binding does with TwoWay.
            /// </summary>
            private static Binding ComboBoxBinding(string path, BindingMode mode = BindingMode.Default) =>
                new Binding(path, mode)
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor)
                    {
                        AncestorType = typeof(ComboBox)
                    }
                };

            public static object BuildLabeledControlTemplate(IServiceProvider serviceProvider)
            {
                var autoGrid = new AutoGrid();

                var textGrid = new Grid();
                autoGrid.Children.Add(textGrid);
                // Values set at Template priority are the ones a template assigns, so a local
                // value set on the element overrides them.
                textGrid.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left, BindingPriority.Template);
                textGrid.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                // Width goes on the wrapping grid while MaxWidth goes on the text, so TextWidth
                // fixes the label's slot and MaxTextWidth limits the text inside it.
                textGrid.Bind(Layoutable.WidthProperty, new TemplateBinding(LabeledControl.TextWidthProperty));

                var textBlock = new TextBlock();
                textGrid.Children.Add(textBlock);
                textBlock.Bind(TextBlock.TextProperty, new TemplateBinding(LabeledControl.TextProperty));
                textBlock.Bind(Layoutable.MaxWidthProperty, new TemplateBinding(LabeledControl.MaxTextWidthProperty));
                textBlock.Bind(TextBlock.TextWrappingProperty, new TemplateBinding(LabeledControl.TheTextWrappingProperty));
                textBlock.Bind(Layoutable.HorizontalAlignmentProperty, new TemplateBinding(LabeledControl.HorizontalTextAlignmentProperty));
                textBlock.Bind(Layoutable.VerticalAlignmentProperty, new TemplateBinding(LabeledControl.VerticalTextAlignmentProperty));
                // The control's TextClasses value is passed on through the attached
                // ClassesBehavior.TheClasses property.
                textBlock.Bind(ClassesBehavior.TheClassesProperty, new TemplateBinding(LabeledControl.TextClassesProperty));

                // A bare TemplatedControl shows whatever ContainedControlTemplate the labeled
                // control supplies, so the contained control is chosen by the parent and not here.
                var containedControl = new TemplatedControl();
                autoGrid.Children.Add(containedControl);
                containedControl.Bind(TemplatedControl.TemplateProperty, new TemplateBinding(LabeledControl.ContainedControlTemplateProperty));
                // The labeled control's Padding becomes this child's Margin, spacing it from the
                // label rather than padding its content.
                containedControl.Bind(Layoutable.MarginProperty, new TemplateBinding(TemplatedControl.PaddingProperty));
                containedControl.Bind(Layoutable.HorizontalAlignmentProperty, new TemplateBinding(LabeledControl.HorizontalContainedControlAlignmentProperty));
                containedControl.Bind(Layoutable.VerticalAlignmentProperty, new TemplateBinding(LabeledControl.VerticalContainedControlAlignmentProperty));
                // Only the contained control gets AutoGrid row and column bindings, so the parent
                // can move it next to or below the text; the text grid keeps AutoGrid's defaults.
                containedControl.Bind(AutoGrid.RowProperty, new TemplateBinding(LabeledControl.ControlRowProperty));
                containedControl.Bind(AutoGrid.ColumnProperty, new TemplateBinding(LabeledControl.ControlColumnProperty));

                return autoGrid;
            }

            public static object BuildContentPresenterTemplate(IServiceProvider serviceProvider)
            {
                var context = CreateContext(serviceProvider);

                var contentPresenter = new ContentPresenter();
                // The presenter becomes the context's intermediate root before its name is
                // registered.
                context.IntermediateRoot = contentPresenter;
                contentPresenter.Name = "PART_ContentPresenter";
                // The Name and the name-scope key are the same string; the templated control finds
                // the part by this key.
                context.AvaloniaNameScope.Register("PART_ContentPresenter", contentPresenter);

                // Background, border, corner radius, content, alignment and padding all come from
                // the templated parent, so the presenter draws nothing of its own.
                contentPresenter.Bind(ContentPresenter.BackgroundProperty, new TemplateBinding(TemplatedControl.BackgroundProperty));
                contentPresenter.Bind(ContentPresenter.BorderBrushProperty, new TemplateBinding(TemplatedControl.BorderBrushProperty));
                contentPresenter.Bind(ContentPresenter.BorderThicknessProperty, new TemplateBinding(TemplatedControl.BorderThicknessProperty));
                contentPresenter.Bind(ContentPresenter.CornerRadiusProperty, new TemplateBinding(TemplatedControl.CornerRadiusProperty));
                contentPresenter.Bind(ContentPresenter.ContentTemplateProperty, new TemplateBinding(ContentControl.ContentTemplateProperty));
                contentPresenter.Bind(ContentPresenter.ContentProperty, new TemplateBinding(ContentControl.ContentProperty));
                contentPresenter.Bind(ContentPresenter.HorizontalContentAlignmentProperty, new TemplateBinding(ContentControl.HorizontalContentAlignmentProperty));
                contentPresenter.Bind(ContentPresenter.VerticalContentAlignmentProperty, new TemplateBinding(ContentControl.VerticalContentAlignmentProperty));
                contentPresenter.Bind(ContentPresenter.PaddingProperty, new TemplateBinding(TemplatedControl.PaddingProperty));

                return contentPresenter;
            }

            public static object BuildComboBoxTemplate(IServiceProvider serviceProvider)
            {
                var context = CreateContext(serviceProvider);

                var grid = new Grid();
                context.IntermediateRoot = grid;
                // The star column takes the leftover width and the auto column fits the icon; for
                // example, a 200-wide box with a 16-wide icon leaves 184 for the selected item.
                grid.ColumnDefinitions = new ColumnDefinitions
                {
                    new ColumnDefinition(1, GridUnitType.Star),
                    new ColumnDefinition(0, GridUnitType.Auto)
                };

                var selectionPresenter = new ContentPresenter();
                grid.Children.Add(selectionPresenter);
                selectionPresenter.Bind(ContentPresenter.ContentProperty, ComboBoxBinding("SelectionBoxItem"));
                selectionPresenter.Bind(ContentPresenter.ContentTemplateProperty, ComboBoxBinding("ItemTemplate"));
                // The selection presenter is kept out of keyboard focus.
                selectionPresenter.SetValue(InputElement.FocusableProperty, false, BindingPriority.Template);

                var icon = new Path();
                grid.Children.Add(icon);
                // No geometry is set on the icon here; its look depends on styles that match the
                // IconInsideControl class.
                icon.Classes.Add("IconInsideControl");
                icon.SetValue(Grid.ColumnProperty, 1, BindingPriority.Template);

                var popup = new Popup();
                grid.Children.Add(popup);
                popup.Name = "PART_Popup";
                context.AvaloniaNameScope.Register("PART_Popup", popup);
                // TwoWay lets a light dismiss that closes the popup write false back to the
                // ComboBox's IsDropDownOpen.
                popup.Bind(Popup.IsOpenProperty, ComboBoxBinding("IsDropDownOpen", BindingMode.TwoWay));
                // Binding MinWidth to the ComboBox's own width keeps the drop-down at least as
                // wide as the box.
                popup.Bind(Layoutable.MinWidthProperty, ComboBoxBinding("Bounds.Width"));
                popup.Bind(Layoutable.MaxHeightProperty, ComboBoxBinding("MaxDropDownHeight"));
                // An empty path binds to the source object, the ComboBox itself, so with Bottom
                // placement the popup opens below it.
                popup.Bind(Popup.PlacementTargetProperty, ComboBoxBinding(string.Empty));
                popup.SetValue(Popup.PlacementModeProperty, PlacementMode.Bottom, BindingPriority.Template);
                popup.SetValue(Popup.IsLightDismissEnabledProperty, true, BindingPriority.Template);

                var border = new Border();
                popup.Child = border;
                // Resource observables keep both brushes in step if the SectionBackgroundBrush or
                // SectionBorderBrush resources change.
                border.Bind(Border.BackgroundProperty, border.GetResourceObservable("SectionBackgroundBrush"));
                border.Bind(Border.BorderBrushProperty, border.GetResourceObservable("SectionBorderBrush"));
                border.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1), BindingPriority.Template);

                var scrollViewer = new ScrollViewer();
                border.Child = scrollViewer;
                // Scroll bar visibility is read from the ComboBox, so the owner decides when the
                // list scrolls.
                scrollViewer.Bind(ScrollViewer.HorizontalScrollBarVisibilityProperty, ComboBoxBinding("HorizontalScrollBarVisibility"));
                scrollViewer.Bind(ScrollViewer.VerticalScrollBarVisibilityProperty, ComboBoxBinding("VerticalScrollBarVisibility"));

                var itemsPresenter = new ItemsPresenter();
                scrollViewer.Content = itemsPresenter;
                // The items presenter is registered as ComboItemsPresenter, and its panel comes
                // from the ComboBox's ItemsPanel.
                itemsPresenter.Name = "ComboItemsPresenter";
                context.AvaloniaNameScope.Register("ComboItemsPresenter", itemsPresenter);
                itemsPresenter.Bind(ItemsPresenter.ItemsPanelProperty, ComboBoxBinding("ItemsPanel"));

                return grid;
            }
        }
    }
}
