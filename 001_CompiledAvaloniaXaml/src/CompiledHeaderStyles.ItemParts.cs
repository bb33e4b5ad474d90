/*
 * Builds Avalonia control trees in code for docking headers and dock-side drop targets. Each
 * static method takes an IServiceProvider, creates and nests controls, sets their properties and
 * bindings, and returns the root as object. Methods that need named parts get an INameScope from
 * the provider and register their parts in it. Most properties come from the templated parent
 * through TemplateBinding or TemplatedParent bindings, and both header layouts attach their own
 * ContextMenu carrying a styled restore menu item.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using NP.Ava.UniDock;
using NP.Ava.Visuals.Behaviors;

namespace CompiledAvaloniaXaml;

public partial class CompiledHeaderStyles
{
    private partial class DockGroupBuilders
    {
        /// <summary>
        /// Ignores the provider and returns a Grid holding one DropDockSideControl that selects
        /// Center and carries Left in the DockSide attached property.
        /// </summary>
        public static object CreateDockSideGrid(IServiceProvider serviceProvider)
        {
            var grid = new Grid();

            var dropDockSideControl = new DropDockSideControl();
            grid.Children.Add(dropDockSideControl);
            dropDockSideControl.SelectDockSide = DockKind.Center;
            // Setting at Template priority lets a later local value on the same property win over
            // this one.
            dropDockSideControl.SetValue(DockAttachedProperties.DockSideProperty, DockKind.Left, BindingPriority.Template);

            return grid;
        }

        public static object CreateHeaderPanel(IServiceProvider serviceProvider)
        {
            // If the provider offers no INameScope, the null-conditional calls below skip
            // registration, so the parts cannot then be looked up by name.
            INameScope? nameScope = serviceProvider.GetService(typeof(INameScope)) as INameScope;

            var headerPanel = new Grid { Name = "PART_HeaderPanel" };
            nameScope?.Register("PART_HeaderPanel", headerPanel);
            // Each TemplateBinding copies the named property from the control whose template holds
            // this tree, so the panel's background follows that control's Background.
            AvaloniaObjectExtensions.Bind(headerPanel, Panel.BackgroundProperty, new TemplateBinding(TemplatedControl.BackgroundProperty));

            // A new ContextMenu is built on each call, so no two headers share one menu instance.
            var contextMenu = new ContextMenu();
            headerPanel.SetValue(Control.ContextMenuProperty, contextMenu, BindingPriority.Template);
            contextMenu.Classes.Add("LogicalChildrenVisibility");

            var restoreMenuItem = new MenuItem();
            contextMenu.Items.Add(restoreMenuItem);
            // The menu item sets no header or command here; it gets only these two style classes,
            // which style selectors can match.
            restoreMenuItem.Classes.Add("RestoreDefaultLocation");
            restoreMenuItem.Classes.Add("RestoreDefaultLocationStatic");

            var innerGrid = new Grid();
            headerPanel.Children.Add(innerGrid);
            // The templated parent's Padding becomes this inner grid's Margin, which insets the
            // header and buttons from the panel background.
            AvaloniaObjectExtensions.Bind(innerGrid, Layoutable.MarginProperty, new TemplateBinding(TemplatedControl.PaddingProperty));

            var header = new ContentPresenter { Name = "Header" };
            // The header presenter and the buttons control share the single cell of innerGrid; the
            // buttons sit on top, aligned right and centred vertically.
            innerGrid.Children.Add(header);
            nameScope?.Register("Header", header);
            AvaloniaObjectExtensions.Bind(header, ContentPresenter.ContentProperty, new TemplateBinding(ContentControl.ContentProperty));
            AvaloniaObjectExtensions.Bind(header, ContentPresenter.ContentTemplateProperty, new TemplateBinding(ContentControl.ContentTemplateProperty));
            AvaloniaObjectExtensions.Bind(header, Layoutable.HorizontalAlignmentProperty, new TemplateBinding(ContentControl.HorizontalContentAlignmentProperty));
            AvaloniaObjectExtensions.Bind(header, Layoutable.VerticalAlignmentProperty, new TemplateBinding(ContentControl.VerticalContentAlignmentProperty));

            var buttonsControl = new TemplatedControl { Name = "ButtonsControl" };
            innerGrid.Children.Add(buttonsControl);
            nameScope?.Register("ButtonsControl", buttonsControl);
            buttonsControl.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Right, BindingPriority.Template);
            buttonsControl.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
            // The HandleEventBehavior attached property on the buttons control is given the
            // PointerPressed routed event.
            buttonsControl.SetValue(HandleEventBehavior.TheEventProperty, InputElement.PointerPressedEvent, BindingPriority.Template);
            // This TemplatedControl has no template of its own; it shows whatever the templated
            // parent holds in ButtonsTemplate.
            AvaloniaObjectExtensions.Bind(buttonsControl, TemplatedControl.TemplateProperty, new TemplateBinding(DockItemHeaderControl.ButtonsTemplateProperty));

            return headerPanel;
        }

        /// <summary>
        /// Lays out two Auto columns: the content presenter defaults to column 0 and the close
        /// button goes to column 1, each sized to its content.
        /// </summary>
        public static object CreateDockItemHeaderGrid(IServiceProvider serviceProvider)
        {
            INameScope? nameScope = serviceProvider.GetService(typeof(INameScope)) as INameScope;

            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                }
            };
            AvaloniaObjectExtensions.Bind(grid, Panel.BackgroundProperty, new TemplateBinding(TemplatedControl.BackgroundProperty));
            // A plain Binding with a TemplatedParent source is used here and below because
            // TemplateBinding takes a property, not a path; the grid's DataContext becomes the
            // parent's Content.
            AvaloniaObjectExtensions.Bind(
                grid,
                StyledElement.DataContextProperty,
                new Binding("Content") { RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent) });

            var contextMenu = new ContextMenu();
            grid.SetValue(Control.ContextMenuProperty, contextMenu, BindingPriority.Template);
            contextMenu.Classes.Add("LogicalChildrenVisibility");

            var restoreMenuItem = new MenuItem();
            contextMenu.Items.Add(restoreMenuItem);
            restoreMenuItem.Classes.Add("RestoreDefaultLocation");
            restoreMenuItem.Classes.Add("RestoreDefaultLocationStatic");

            var contentPresenter = new DockContentPresenter { Name = "PART_ContentPresenter" };
            grid.Children.Add(contentPresenter);
            nameScope?.Register("PART_ContentPresenter", contentPresenter);
            // Flags the presenter as showing a header rather than item content.
            contentPresenter.IsHeader = true;
            AvaloniaObjectExtensions.Bind(contentPresenter, ContentPresenter.BorderBrushProperty, new TemplateBinding(TemplatedControl.BorderBrushProperty));
            AvaloniaObjectExtensions.Bind(contentPresenter, ContentPresenter.BorderThicknessProperty, new TemplateBinding(TemplatedControl.BorderThicknessProperty));
            // These four bindings read through the parent's Content: OwningDockItem gets Content
            // itself, and the other three get its DockDataContext, HeaderTemplate and Header.
            AvaloniaObjectExtensions.Bind(
                contentPresenter,
                DockContentPresenter.OwningDockItemProperty,
                new Binding("Content") { RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent) });
            AvaloniaObjectExtensions.Bind(
                contentPresenter,
                DockContentPresenter.DockDataContextProperty,
                new Binding("Content.DockDataContext") { RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent) });
            AvaloniaObjectExtensions.Bind(
                contentPresenter,
                ContentPresenter.ContentTemplateProperty,
                new Binding("Content.HeaderTemplate") { RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent) });
            AvaloniaObjectExtensions.Bind(
                contentPresenter,
                ContentPresenter.ContentProperty,
                new Binding("Content.Header") { RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent) });
            AvaloniaObjectExtensions.Bind(contentPresenter, ContentPresenter.HorizontalContentAlignmentProperty, new TemplateBinding(ContentControl.HorizontalContentAlignmentProperty));
            AvaloniaObjectExtensions.Bind(contentPresenter, ContentPresenter.VerticalContentAlignmentProperty, new TemplateBinding(ContentControl.VerticalContentAlignmentProperty));
            AvaloniaObjectExtensions.Bind(contentPresenter, Layoutable.MarginProperty, new TemplateBinding(Layoutable.MarginProperty));
            AvaloniaObjectExtensions.Bind(contentPresenter, ContentPresenter.PaddingProperty, new TemplateBinding(TemplatedControl.PaddingProperty));

            var closeButton = new Button { Name = "CloseButton" };
            grid.Children.Add(closeButton);
            nameScope?.Register("CloseButton", closeButton);
            closeButton.Classes.Add("CloseButton");
            closeButton.Classes.Add("TabCloseButton");
            // The parenthesised path names an attached property; the TypeResolver returns
            // DockAttachedProperties for any prefix and name, so the "np" prefix needs no XAML
            // namespace mapping.
            AvaloniaObjectExtensions.Bind(
                closeButton,
                TemplatedControl.ForegroundProperty,
                new Binding("(np:DockAttachedProperties.IconButtonForeground)")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent),
                    TypeResolver = (_, _) => typeof(DockAttachedProperties)
                });
            closeButton.SetValue(Grid.ColumnProperty, 1, BindingPriority.Template);
            // With Margin (6, 2, 2, 2), the button has a 6-unit gap on its left toward the header
            // and 2 units on the other sides.
            closeButton.SetValue(Layoutable.MarginProperty, new Thickness(6, 2, 2, 2), BindingPriority.Template);

            return grid;
        }

        /// <summary>
        /// Returns a Border with no child, whose brush, thickness and background all follow the
        /// templated parent.
        /// </summary>
        public static object CreateHeaderBorder(IServiceProvider serviceProvider)
        {
            var border = new Border();
            AvaloniaObjectExtensions.Bind(border, Border.BorderBrushProperty, new TemplateBinding(TemplatedControl.BorderBrushProperty));
            AvaloniaObjectExtensions.Bind(border, Border.BorderThicknessProperty, new TemplateBinding(TemplatedControl.BorderThicknessProperty));
            AvaloniaObjectExtensions.Bind(border, Border.BackgroundProperty, new TemplateBinding(TemplatedControl.BackgroundProperty));
            return border;
        }
    }
}
