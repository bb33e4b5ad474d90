#pragma warning disable 1591
namespace CompiledAvaloniaXaml
{
    public partial class CompiledHeaderStyles {
        
        private partial class DockGroupBuilders
        {
            
            /// <summary>
            /// Builds the pane group template: a root grid with a header in row 0 and, in row 1, an
            /// overlay holder. The holder hosts the drop compass and a tint that marks group
            /// boundaries.
            /// </summary>
            public static unsafe object BuildRootPanel(global::System.IServiceProvider c)
            {
                XamlIlContext.Context<global::Avalonia.Styling.Styles> parent3 = CreateContext(c);
                parent3.IntermediateRoot = (new global::Avalonia.Controls.Grid());
                object top4 = parent3.IntermediateRoot;
                ((global::System.ComponentModel.ISupportInitialize)(top4)).BeginInit();
                global::Avalonia.Controls.Grid obj5 = ((global::Avalonia.Controls.Grid)(top4));
                parent3.PushParent(obj5);
                global::Avalonia.Controls.Grid ParentStack7 = obj5;
                // Name
                ((global::Avalonia.StyledElement)(obj5)).Name = "PART_RootPanel";
                global::Avalonia.Controls.Grid mark8 = ((global::Avalonia.Controls.Grid)(obj5));
                object value9 = mark8;
                // Registering the name in the template name scope lets the control find
                // PART_RootPanel by name when the template is applied.
                parent3.AvaloniaNameScope.Register("PART_RootPanel", value9);
                global::Avalonia.Controls.Grid prop11 = ParentStack7;
                // RowDefinitions="Auto,*"
                global::Avalonia.Controls.RowDefinitions value13 = new global::Avalonia.Controls.RowDefinitions();
                    ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)value13).Capacity = 2;
                    ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)value13).Add((new global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto))));
                    ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)value13).Add((new global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(1, global::Avalonia.Controls.GridUnitType.Star))));
                global::Avalonia.Controls.RowDefinitions prop12 = value13;
                prop11.RowDefinitions = prop12;
                // Background="Transparent"
                global::Avalonia.Media.IBrush bind14 = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(0x00ffffff);
                ((global::Avalonia.AvaloniaObject)(ParentStack7)).SetValue<global::Avalonia.Media.IBrush>(global::Avalonia.Controls.Panel.BackgroundProperty, bind14, global::Avalonia.Data.BindingPriority.Template);
                global::Avalonia.Controls.Primitives.TemplatedControl obj15 = new global::Avalonia.Controls.Primitives.TemplatedControl();
                ((global::System.ComponentModel.ISupportInitialize)(obj15)).BeginInit();
                // The header is added to the root before its name is set, which puts it first in
                // the grid. With no Grid.Row set it stays in row 0.
                ParentStack7.Children.Add(obj15);
                ((global::Avalonia.StyledElement)(obj15)).Name = "HeaderControl";
                global::Avalonia.Controls.Primitives.TemplatedControl mark16 = ((global::Avalonia.Controls.Primitives.TemplatedControl)(obj15));
                object value18 = mark16;
                parent3.AvaloniaNameScope.Register("HeaderControl", value18);
                // Template="{TemplateBinding StackDockGroup.HeaderControlTemplate}"
                global::Avalonia.Data.TemplateBinding bind20 = new global::Avalonia.Data.TemplateBinding(global::NP.Ava.UniDock.StackDockGroup.HeaderControlTemplateProperty);
                // The header's template comes from StackDockGroup.HeaderControlTemplate on the
                // templated parent. Changing that property re-templates the header.
                global::Avalonia.AvaloniaObjectExtensions.Bind(obj15, global::Avalonia.Controls.Primitives.TemplatedControl.TemplateProperty, bind20.ProvideValue(), null);
                ((global::System.ComponentModel.ISupportInitialize)(obj15)).EndInit();
                global::Avalonia.Controls.Grid obj21 = new global::Avalonia.Controls.Grid();
                ((global::System.ComponentModel.ISupportInitialize)(obj21)).BeginInit();
                ParentStack7.Children.Add(obj21);
                parent3.PushParent(obj21);
                // Name
                ((global::Avalonia.StyledElement)(obj21)).Name = "PART_OverlayWindowHolder";
                global::Avalonia.Controls.Grid mark24 = ((global::Avalonia.Controls.Grid)(obj21));
                object value25 = mark24;
                // The PART_ name is how the owning control locates the overlay holder, so it must
                // match the lookup string exactly.
                parent3.AvaloniaNameScope.Register("PART_OverlayWindowHolder", value25);
                // Grid.Row="1"
                int value27 = 1;
                ((global::Avalonia.AvaloniaObject)(obj21)).SetValue<int>(global::Avalonia.Controls.Grid.RowProperty, value27, global::Avalonia.Data.BindingPriority.Template);
                global::Avalonia.Controls.Grid temp28 = ((global::Avalonia.Controls.Grid)(obj21));
                global::Avalonia.AttachedProperty<global::Avalonia.Controls.Control> prop29 = global::NP.Ava.Visuals.Behaviors.OverlayBehavior.OverlayedControlProperty;
                // OverlayedControl="{Binding RelativeSource={RelativeSource TemplatedParent}}"
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind30 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                parent3.PushParent(bind30);
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension ParentStack31 = bind30;
                global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension rso32 = new global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension(global::Avalonia.Data.RelativeSourceMode.TemplatedParent);
                parent3.ProvideTargetProperty = XamlIlHelpers.jp();
                global::Avalonia.Data.RelativeSource rs33 = rso32.ProvideValue(((global::System.IServiceProvider)((object)parent3)));
                // ProvideTargetProperty is cleared after every ProvideValue call. This keeps the
                // next markup extension from seeing a target property that belongs to another
                // binding.
                parent3.ProvideTargetProperty = null;
                ParentStack31.RelativeSource = rs33;
                parent3.PopParent();
                // The binding is produced with the attached OverlayedControl property as its
                // target, so the binding is typed for that property.
                parent3.ProvideTargetProperty = prop29;
                global::Avalonia.Data.Binding value34 = bind30.ProvideValue(((global::System.IServiceProvider)((object)parent3)));
                parent3.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(temp28, prop29, value34, null);
                global::Avalonia.Controls.Grid temp35 = ((global::Avalonia.Controls.Grid)(obj21));
                global::Avalonia.AttachedProperty<global::System.Object> prop36 = global::NP.Ava.Visuals.Behaviors.OverlayBehavior.ContentProperty;
                // Content="{Binding RelativeSource={RelativeSource TemplatedParent}, Converter={x:Static ToControlContainerConverter.Instance}}"
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind37 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                parent3.PushParent(bind37);
                global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension rso38 = new global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension(global::Avalonia.Data.RelativeSourceMode.TemplatedParent);
                parent3.ProvideTargetProperty = XamlIlHelpers.jp();
                global::Avalonia.Data.RelativeSource rs39 = rso38.ProvideValue(((global::System.IServiceProvider)((object)parent3)));
                parent3.ProvideTargetProperty = null;
                bind37.RelativeSource = rs39;
                // The templated parent is wrapped by ToControlContainerConverter before it becomes
                // the overlay content. The drop panel's Control.* bindings resolve through that
                // wrapped object.
                bind37.Converter = global::NP.Ava.Visuals.Converters.ToControlContainerConverter.Instance;
                parent3.PopParent();
                parent3.ProvideTargetProperty = prop36;
                global::Avalonia.Data.Binding value38 = bind37.ProvideValue(((global::System.IServiceProvider)((object)parent3)));
                parent3.ProvideTargetProperty = null;
                // Content is set with Template priority, so a local value set on the holder
                // overrides it.
                XamlDynamicSetters.ke(temp35, global::Avalonia.Data.BindingPriority.Template, value38);
                global::Avalonia.Controls.Grid temp40 = ((global::Avalonia.Controls.Grid)(obj21));
                global::Avalonia.AttachedProperty<global::System.Boolean> prop41 = global::NP.Ava.Visuals.Behaviors.OverlayBehavior.IsOpenProperty;
                // IsOpen = ShowCompass of the templated parent OR its CurrentSplitterPosition is not null
                global::Avalonia.Data.MultiBinding bind42 = new global::Avalonia.Data.MultiBinding();
                parent3.PushParent(bind42);
                global::Avalonia.Data.MultiBinding ParentStack43 = bind42;
                // OrConverter combines the two boolean inputs added below. Their order does not
                // change the result.
                ParentStack43.Converter = global::NP.Ava.Visuals.Converters.OrConverter.Instance;
                global::System.Collections.Generic.IList<global::Avalonia.Data.IBinding> prop44 = ParentStack43.Bindings;
                // {Binding ShowCompass, RelativeSource={RelativeSource TemplatedParent}}
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind45 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                parent3.PushParent(bind45);
                // Path=ShowCompass
                bind45.Path = "ShowCompass";
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension ParentStack46 = bind45;
                global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension rso47 = new global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension(global::Avalonia.Data.RelativeSourceMode.TemplatedParent);
                parent3.ProvideTargetProperty = XamlIlHelpers.jp();
                global::Avalonia.Data.RelativeSource rs48 = rso47.ProvideValue(((global::System.IServiceProvider)((object)parent3)));
                parent3.ProvideTargetProperty = null;
                ParentStack46.RelativeSource = rs48;
                parent3.PopParent();
                parent3.ProvideTargetProperty = XamlIlHelpers.jm();
                global::Avalonia.Data.Binding value49 = bind45.ProvideValue(((global::System.IServiceProvider)((object)parent3)));
                parent3.ProvideTargetProperty = null;
                prop44.Add(value49);
                global::System.Collections.Generic.IList<global::Avalonia.Data.IBinding> temp50 = ParentStack43.Bindings;
                // {Binding (np:GridPartsResizeBehavior.CurrentSplitterPosition), RelativeSource={RelativeSource TemplatedParent}, Converter={x:Static ObjectConverters.IsNotNull}}
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind51 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                parent3.PushParent(bind51);
                bind51.Path = "(np:GridPartsResizeBehavior.CurrentSplitterPosition)";
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension ParentStack52 = bind51;
                global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension rso53 = new global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension(global::Avalonia.Data.RelativeSourceMode.TemplatedParent);
                parent3.ProvideTargetProperty = XamlIlHelpers.jp();
                global::Avalonia.Data.RelativeSource rs54 = rso53.ProvideValue(((global::System.IServiceProvider)((object)parent3)));
                parent3.ProvideTargetProperty = null;
                ParentStack52.RelativeSource = rs54;
                // IsNotNull turns the nullable splitter position into a bool: null gives false,
                // and any value, 0 included, gives true.
                ParentStack52.Converter = global::Avalonia.Data.Converters.ObjectConverters.IsNotNull;
                parent3.PopParent();
                parent3.ProvideTargetProperty = XamlIlHelpers.jm();
                global::Avalonia.Data.Binding value57 = bind51.ProvideValue(((global::System.IServiceProvider)((object)parent3)));
                parent3.ProvideTargetProperty = null;
                temp50.Add(value57);
                // This pop closes the push made for the MultiBinding. Every PushParent in this
                // method has a matching PopParent, and the stack must be balanced before EndInit.
                parent3.PopParent();
                // IsOpen uses OrConverter over two inputs. The overlay stays open while the
                // templated parent shows its compass, and also while a splitter drag is in
                // progress (a non-null CurrentSplitterPosition). If either input is removed, the
                // overlay closes during that kind of drag.
                global::Avalonia.AvaloniaObjectExtensions.Bind(temp40, prop41, bind42, null);
                global::Avalonia.Controls.Grid temp60 = ((global::Avalonia.Controls.Grid)(obj21));
                global::Avalonia.AttachedProperty<global::Avalonia.Controls.Templates.IDataTemplate> prop61 = global::NP.Ava.Visuals.Behaviors.OverlayBehavior.ContentTemplateProperty;
                global::Avalonia.Markup.Xaml.Templates.DataTemplate obj101 = new global::Avalonia.Markup.Xaml.Templates.DataTemplate();
                parent3.PushParent(obj101);
                // The drop panel is not built here. The template stores a factory that calls
                // BuildDropPanelContent each time the overlay materialises its content, so every
                // opening gets a fresh DropPanelWithCompass bound to the current data context.
                obj101.Content = global::Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<global::Avalonia.Controls.Control>((nint)(delegate*<global::System.IServiceProvider, object>)(&BuildDropPanelContent), ((global::System.IServiceProvider)((object)parent3)));
                parent3.PopParent();
                ((global::Avalonia.AvaloniaObject)(temp60)).SetValue<global::Avalonia.Controls.Templates.IDataTemplate>(prop61, obj101, global::Avalonia.Data.BindingPriority.Template);
                global::Avalonia.Controls.Grid obj91 = new global::Avalonia.Controls.Grid();
                ((global::System.ComponentModel.ISupportInitialize)(obj91)).BeginInit();
                // SelectGroup is a child of the overlay holder. It therefore lies in row 1 only
                // and is drawn above the holder's own background.
                obj21.Children.Add(obj91);
                parent3.PushParent(obj91);
                ((global::Avalonia.StyledElement)(obj91)).Name = "SelectGroup";
                object value90 = obj91;
                parent3.AvaloniaNameScope.Register("SelectGroup", value90);
                // Background="Aqua"
                global::Avalonia.Media.IBrush bind92 = new global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(0xff00ffff);
                ((global::Avalonia.AvaloniaObject)(obj91)).SetValue<global::Avalonia.Media.IBrush>(global::Avalonia.Controls.Panel.BackgroundProperty, bind92, global::Avalonia.Data.BindingPriority.Template);
                // Opacity="0.1"
                double bind93 = 0.1d;
                ((global::Avalonia.AvaloniaObject)(obj91)).SetValue<double>(global::Avalonia.Visual.OpacityProperty, bind93, global::Avalonia.Data.BindingPriority.Template);
                global::Avalonia.StyledProperty<global::System.Boolean> prop94 = global::Avalonia.Visual.IsVisibleProperty;
                // IsVisible="{Binding (np:DockAttachedProperties.ShowGroupBoundaries), RelativeSource={RelativeSource TemplatedParent}}"
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind95 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                parent3.PushParent(bind95);
                bind95.Path = "(np:DockAttachedProperties.ShowGroupBoundaries)";
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension ParentStack96 = bind95;
                global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension rso97 = new global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension(global::Avalonia.Data.RelativeSourceMode.TemplatedParent);
                parent3.ProvideTargetProperty = XamlIlHelpers.jp();
                global::Avalonia.Data.RelativeSource rs98 = rso97.ProvideValue(((global::System.IServiceProvider)((object)parent3)));
                parent3.ProvideTargetProperty = null;
                ParentStack96.RelativeSource = rs98;
                parent3.PopParent();
                parent3.ProvideTargetProperty = prop94;
                global::Avalonia.Data.Binding value99 = bind95.ProvideValue(((global::System.IServiceProvider)((object)parent3)));
                parent3.ProvideTargetProperty = null;
                // The tint is visible only while ShowGroupBoundaries on the templated parent is
                // true.
                global::Avalonia.AvaloniaObjectExtensions.Bind(obj91, prop94, value99, null);
                parent3.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(obj91)).EndInit();
                // This pops the overlay holder pushed earlier, so later work is parented to the
                // root grid again.
                parent3.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(obj21)).EndInit();
                // This pops the root grid, leaving the context stack as it was when the method
                // started.
                parent3.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(top4)).EndInit();
                return top4;
            }
            
            /// <summary>
            /// Builds one drop-panel instance for the overlay. All of its settings are read from
            /// Control on the data context, so it reflects the group's lock state and splitter drag
            /// state.
            /// </summary>
            public static object BuildDropPanelContent(global::System.IServiceProvider c)
            {
                XamlIlContext.Context<global::Avalonia.Styling.Styles> parent102 = CreateContext(c);
                parent102.IntermediateRoot = (new global::Avalonia.Controls.Grid());
                object top103 = parent102.IntermediateRoot;
                ((global::System.ComponentModel.ISupportInitialize)(top103)).BeginInit();
                global::Avalonia.Controls.Grid obj104 = ((global::Avalonia.Controls.Grid)(top103));
                parent102.PushParent(obj104);
                // The panel is added to the grid before its bindings are attached, and EndInit
                // runs only after all of them are in place.
                global::NP.Ava.UniDock.DropPanelWithCompass obj107 = new global::NP.Ava.UniDock.DropPanelWithCompass();
                ((global::System.ComponentModel.ISupportInitialize)(obj107)).BeginInit();
                obj104.Children.Add(obj107);
                parent102.PushParent(obj107);
                // np:GridPartsResizeBehavior.CurrentSplitterPosition="{Binding Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition)}"
                global::Avalonia.AttachedProperty<double?> prop108 = global::NP.Ava.Visuals.Behaviors.GridPartsResizeBehavior.CurrentSplitterPositionProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind109 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                // The Control.* paths resolve against the template's data context rather than a
                // RelativeSource. They rely on the overlay's Content being the object produced by
                // ToControlContainerConverter.
                bind109.Path = "Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition)";
                parent102.ProvideTargetProperty = prop108;
                global::Avalonia.Data.Binding value110 = bind109.ProvideValue(((global::System.IServiceProvider)((object)parent102)));
                parent102.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(obj107, prop108, value110, null);
                // TheOrientation="{Binding Control.TheOrientation}"
                global::Avalonia.StyledProperty<global::Avalonia.Layout.Orientation?> prop111 = global::NP.Ava.UniDock.DropPanelWithCompass.TheOrientationProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind112 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                bind112.Path = "Control.TheOrientation";
                parent102.ProvideTargetProperty = prop111;
                global::Avalonia.Data.Binding value113 = bind112.ProvideValue(((global::System.IServiceProvider)((object)parent102)));
                parent102.ProvideTargetProperty = null;
                // TheOrientation is nullable. A null value from Control.TheOrientation passes
                // through unchanged.
                global::Avalonia.AvaloniaObjectExtensions.Bind(obj107, prop111, value113, null);
                // ShowSeparator="{Binding Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition), Converter={x:Static ObjectConverters.IsNotNull}}"
                global::Avalonia.StyledProperty<bool> prop114 = global::NP.Ava.UniDock.DropPanelWithCompass.ShowSeparatorProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind115 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                bind115.Path = "Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition)";
                bind115.Converter = global::Avalonia.Data.Converters.ObjectConverters.IsNotNull;
                parent102.ProvideTargetProperty = prop114;
                global::Avalonia.Data.Binding value116 = bind115.ProvideValue(((global::System.IServiceProvider)((object)parent102)));
                parent102.ProvideTargetProperty = null;
                // ShowSeparator and ShowCompass read the same splitter position through IsNotNull
                // and IsNull, so exactly one of them is true at any time. A null position shows
                // the compass, and any value, including 0, shows the separator.
                global::Avalonia.AvaloniaObjectExtensions.Bind(obj107, prop114, value116, null);
                // ShowCompass="{Binding Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition), Converter={x:Static ObjectConverters.IsNull}}"
                global::Avalonia.StyledProperty<bool> prop117 = global::NP.Ava.UniDock.DropPanelWithCompass.ShowCompassProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind118 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                bind118.Path = "Control.(np:GridPartsResizeBehavior.CurrentSplitterPosition)";
                bind118.Converter = global::Avalonia.Data.Converters.ObjectConverters.IsNull;
                parent102.ProvideTargetProperty = prop117;
                global::Avalonia.Data.Binding value119 = bind118.ProvideValue(((global::System.IServiceProvider)((object)parent102)));
                parent102.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(obj107, prop117, value119, null);
                // ShowHull="{Binding Control.IsGroupLocked}"
                global::Avalonia.StyledProperty<bool> prop120 = global::NP.Ava.UniDock.DropPanelWithCompass.ShowHullProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind121 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension("Control.IsGroupLocked");
                parent102.ProvideTargetProperty = prop120;
                global::Avalonia.Data.Binding value122 = bind121.ProvideValue(((global::System.IServiceProvider)((object)parent102)));
                parent102.ProvideTargetProperty = null;
                // ShowHull and the horizontal and vertical docking flags all follow IsGroupLocked
                // directly. Center docking, below, uses its negation. A locked group therefore
                // offers edge docking with the hull but no center drop, and an unlocked group
                // offers only the center drop.
                global::Avalonia.AvaloniaObjectExtensions.Bind(obj107, prop120, value122, null);
                // AllowHorizontalDocking="{Binding Control.IsGroupLocked}"
                global::Avalonia.StyledProperty<bool> prop123 = global::NP.Ava.UniDock.DropPanelWithCompass.AllowHorizontalDockingProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind124 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension("Control.IsGroupLocked");
                parent102.ProvideTargetProperty = prop123;
                global::Avalonia.Data.Binding value125 = bind124.ProvideValue(((global::System.IServiceProvider)((object)parent102)));
                parent102.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(obj107, prop123, value125, null);
                // AllowVerticalDocking="{Binding Control.IsGroupLocked}"
                global::Avalonia.StyledProperty<bool> prop126 = global::NP.Ava.UniDock.DropPanelWithCompass.AllowVerticalDockingProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind127 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension("Control.IsGroupLocked");
                parent102.ProvideTargetProperty = prop126;
                global::Avalonia.Data.Binding value128 = bind127.ProvideValue(((global::System.IServiceProvider)((object)parent102)));
                parent102.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(obj107, prop126, value128, null);
                // AllowCenterDocking="{Binding Control.IsGroupLocked, Converter={x:Static BoolConverters.Not}}"
                global::Avalonia.StyledProperty<bool> prop129 = global::NP.Ava.UniDock.DropPanelWithCompass.AllowCenterDockingProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind130 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension("Control.IsGroupLocked");
                // Not inverts IsGroupLocked, so center docking is allowed exactly when the group
                // is unlocked. This keeps center docking opposite to the edge options bound above.
                bind130.Converter = global::Avalonia.Data.Converters.BoolConverters.Not;
                parent102.ProvideTargetProperty = prop129;
                global::Avalonia.Data.Binding value131 = bind130.ProvideValue(((global::System.IServiceProvider)((object)parent102)));
                parent102.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(obj107, prop129, value131, null);
                parent102.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(obj107)).EndInit();
                parent102.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(top103)).EndInit();
                return top103;
            }
            
            /// <summary>
            /// Builds the overlay template, which opens only on ShowCompass, with no
            /// splitter-position term. It reuses the name PART_RootPanel, and that name lives in
            /// this template's own name scope.
            /// </summary>
            public static unsafe object BuildOverlayTemplate(global::System.IServiceProvider c)
            {
                XamlIlContext.Context<global::Avalonia.Styling.Styles> parent116 = CreateContext(c);
                parent116.IntermediateRoot = (new global::Avalonia.Controls.Grid());
                object top117 = parent116.IntermediateRoot;
                ((global::System.ComponentModel.ISupportInitialize)(top117)).BeginInit();
                global::Avalonia.Controls.Grid obj118 = ((global::Avalonia.Controls.Grid)(top117));
                parent116.PushParent(obj118);
                // Name
                ((global::Avalonia.StyledElement)(obj118)).Name = "PART_RootPanel";
                global::Avalonia.Controls.Grid mark121 = ((global::Avalonia.Controls.Grid)(obj118));
                object value122 = mark121;
                parent116.AvaloniaNameScope.Register("PART_RootPanel", value122);
                global::Avalonia.Controls.Grid ParentStack124 = obj118;
                // Background="{TemplateBinding Background}"
                global::Avalonia.Data.TemplateBinding bind125 = new global::Avalonia.Data.TemplateBinding(global::Avalonia.Controls.Primitives.TemplatedControl.BackgroundProperty);
                // The panel takes its background from the templated parent's Background, so the
                // brush is chosen by whoever styles that control.
                global::Avalonia.AvaloniaObjectExtensions.Bind(ParentStack124, global::Avalonia.Controls.Panel.BackgroundProperty, bind125.ProvideValue(), null);
                global::Avalonia.Controls.Grid temp127 = obj118;
                global::Avalonia.AttachedProperty<global::System.Boolean> prop128 = global::NP.Ava.Visuals.Behaviors.OverlayBehavior.IsOpenProperty;
                // IsOpen="{Binding ShowCompass, RelativeSource={RelativeSource TemplatedParent}}"
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind129 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                parent116.PushParent(bind129);
                // Path=ShowCompass
                bind129.Path = "ShowCompass";
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension ParentStack130 = bind129;
                global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension rso131 = new global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension(global::Avalonia.Data.RelativeSourceMode.TemplatedParent);
                parent116.ProvideTargetProperty = XamlIlHelpers.jp();
                global::Avalonia.Data.RelativeSource rs132 = rso131.ProvideValue(((global::System.IServiceProvider)((object)parent116)));
                parent116.ProvideTargetProperty = null;
                ParentStack130.RelativeSource = rs132;
                parent116.PopParent();
                parent116.ProvideTargetProperty = prop128;
                global::Avalonia.Data.Binding value133 = bind129.ProvideValue(((global::System.IServiceProvider)((object)parent116)));
                parent116.ProvideTargetProperty = null;
                // This binding opens the overlay when ShowCompass becomes true and closes it when
                // ShowCompass becomes false.
                global::Avalonia.AvaloniaObjectExtensions.Bind(temp127, prop128, value133, null);
                global::Avalonia.Controls.Grid temp134 = obj118;
                global::Avalonia.AttachedProperty<global::System.Object> prop135 = global::NP.Ava.Visuals.Behaviors.OverlayBehavior.ContentProperty;
                // Content="{Binding RelativeSource={RelativeSource TemplatedParent}, Converter={x:Static ToControlContainerConverter.Instance}}"
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension bind136 = new global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension();
                parent116.PushParent(bind136);
                global::Avalonia.Markup.Xaml.MarkupExtensions.ReflectionBindingExtension ParentStack137 = bind136;
                global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension rso138 = new global::Avalonia.Markup.Xaml.MarkupExtensions.RelativeSourceExtension(global::Avalonia.Data.RelativeSourceMode.TemplatedParent);
                parent116.ProvideTargetProperty = XamlIlHelpers.jp();
                global::Avalonia.Data.RelativeSource rs139 = rso138.ProvideValue(((global::System.IServiceProvider)((object)parent116)));
                parent116.ProvideTargetProperty = null;
                ParentStack137.RelativeSource = rs139;
                ParentStack137.Converter = global::NP.Ava.Visuals.Converters.ToControlContainerConverter.Instance;
                parent116.PopParent();
                parent116.ProvideTargetProperty = prop135;
                global::Avalonia.Data.Binding value140 = bind136.ProvideValue(((global::System.IServiceProvider)((object)parent116)));
                parent116.ProvideTargetProperty = null;
                XamlDynamicSetters.ke(temp134, global::Avalonia.Data.BindingPriority.Template, value140);
                global::Avalonia.Controls.Grid temp141 = obj118;
                global::Avalonia.AttachedProperty<global::Avalonia.Controls.Templates.IDataTemplate> prop142 = global::NP.Ava.Visuals.Behaviors.OverlayBehavior.ContentTemplateProperty;
                global::Avalonia.Markup.Xaml.Templates.DataTemplate obj143 = new global::Avalonia.Markup.Xaml.Templates.DataTemplate();
                parent116.PushParent(obj143);
                // As in the group template, the content is built lazily by the factory each time
                // the overlay needs it.
                obj143.Content = global::Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<global::Avalonia.Controls.Control>((nint)(delegate*<global::System.IServiceProvider, object>)(&BuildDropPanelContent), ((global::System.IServiceProvider)((object)parent116)));
                parent116.PopParent();
                ((global::Avalonia.AvaloniaObject)(temp141)).SetValue<global::Avalonia.Controls.Templates.IDataTemplate>(prop142, obj143, global::Avalonia.Data.BindingPriority.Template);
                // This pops the root grid. The push and pop calls must stay balanced before
                // EndInit.
                parent116.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(top117)).EndInit();
                return top117;
            }
        }
    }
}
#pragma warning restore 1591
