/*
 * Builds a Styles collection whose constructor first fills Resources with a brush, an empty-panel
 * template and four edge geometries, then adds one style per dock control type that sets that
 * type's Template. The content of each template is produced later by a builder function, deferred
 * through XamlIlRuntimeHelpers with the constructor's context as its parent service provider. When
 * a builder runs, CreateContext wraps the provider it receives, so the builder gets the name
 * scope, parent stack and type resolution that Context supplies. Context keeps a stack of parent
 * objects that markup extensions read as their target, so every push needs a matching pop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using Avalonia.Media;
using Avalonia.Styling;
using NP.Ava.UniDock;
using NP.Ava.Visuals.Behaviors;

namespace CompiledAvaloniaXaml
{
    /// <summary>
    /// The dock styles: each dock control gets its template from its builder, and the resources the
    /// builders look up as static resources live here.
    /// </summary>
    public partial class CompiledHeaderStyles : Styles
    {
        public CompiledHeaderStyles()
        {
            // The colour is given as alpha, red, green, blue, so an alpha of 0x88 makes the brush
            // roughly half transparent.
            Resources["DockSeparatorPreviewColor"] = new SolidColorBrush(Color.FromArgb(0x88, 0x00, 0x78, 0xD7));
            // The factory ignores both of its arguments and returns a new empty Panel each time
            // the template is applied.
            Resources["AncorIconTemplate"] = new FuncControlTemplate((_, _) => new Panel());
            // Each path outlines a strip 3 units thick along one edge of a 10 by 10 box: Left
            // covers x 0 to 3, Top y 0 to 3, Right x 7 to 10 and Bottom y 7 to 10.
            Resources["BorderLeft"] = Geometry.Parse("M0,0 H3 V10 H0 Z");
            Resources["BorderTop"] = Geometry.Parse("M0,0 H10 V3 H0 Z");
            Resources["BorderRight"] = Geometry.Parse("M7,0 H10 V10 H7 Z");
            Resources["BorderBottom"] = Geometry.Parse("M0,7 H10 V10 H0 Z");

            // There is no parent provider, so lookups this context cannot answer return null; the
            // styles object is the root and a new name scope is created.
            var context = new XamlIlContext.Context<Styles>(null, this, new NameScope());
            // The styles object stays at the bottom of the parent stack and is never popped, so it
            // is the last parent that template-time lookups see.
            context.PushParent(this);

            // OfType matches only the exact control type, not derived types, so each of these
            // seven styles applies only to its own class.
            Add(TemplateStyle<TabbedDockGroup>(DockGroupBuilders.BuildDockItem, context));
            Add(TemplateStyle<StackDockGroup>(DockGroupBuilders.BuildRootPanel, context));
            Add(TemplateStyle<DockItemHeaderControl>(DockGroupBuilders.CreateHeaderPanel, context));
            Add(TemplateStyle<DockTabItem>(DockGroupBuilders.CreateDockItemHeaderGrid, context));
            Add(TemplateStyle<DropPanelWithCompass>(DockGroupBuilders.BuildCompassPanel, context));
            Add(TemplateStyle<DockCompass>(DockGroupBuilders.CreateDockSideGrid, context));
            Add(TemplateStyle<DropDockSideControl>(DockGroupBuilders.CreateHeaderBorder, context));
        }

        /// <summary>
        /// The builder does not run here: it is wrapped as deferred template content and runs each
        /// time a matching control's template is applied.
        /// </summary>
        private static Style TemplateStyle<TControl>(Func<IServiceProvider, object> builder, IServiceProvider context)
            where TControl : TemplatedControl
        {
            return new Style(x => x.OfType<TControl>())
            {
                Setters =
                {
                    new Setter(TemplatedControl.TemplateProperty, new ControlTemplate
                    {
                        TargetType = typeof(TControl),
                        Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV2<Control>(builder, context)
                    })
                }
            };
        }

        /// <summary>
        /// The context a builder works through: the template's name scope, its parents for
        /// resource lookups, and the np/local prefixes of its binding paths.
        /// </summary>
        private static XamlIlContext.Context<Styles> CreateContext(IServiceProvider serviceProvider)
        {
            // The root object may be null when the provider offers no IRootObjectProvider; without
            // an INameScope, names go into a fresh scope that no one else sees.
            return new XamlIlContext.Context<Styles>(
                serviceProvider,
                (serviceProvider.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider)?.RootObject,
                serviceProvider.GetService(typeof(INameScope)) as INameScope ?? new NameScope());
        }
    }

    internal static class XamlIlContext
    {
        public sealed class Context<TTarget> : IServiceProvider, IAvaloniaXamlIlParentStackProvider, IRootObjectProvider,
            IProvideValueTarget, IXamlTypeResolver
        {
            /// <summary>
            /// Types are searched in this order and the first hit wins, so a short name defined in
            /// more than one of these namespaces resolves to the dock library's type.
            /// </summary>
            private static readonly (System.Reflection.Assembly Assembly, string Namespace)[] Namespaces =
            [
                (typeof(TabbedDockGroup).Assembly, "NP.Ava.UniDock"),
                (typeof(OverlayBehavior).Assembly, "NP.Ava.Visuals.Behaviors"),
                (typeof(Control).Assembly, "Avalonia.Controls")
            ];

            private readonly IServiceProvider? _parentProvider;
            /// <summary>
            /// Used as a stack: the last element is the innermost object being built.
            /// </summary>
            private readonly List<object> _parents = [];

            public Context(IServiceProvider? parentProvider, object? rootObject, INameScope nameScope)
            {
                _parentProvider = parentProvider;
                // Stored even when null, because CreateContext can pass null here.
                RootObject = rootObject!;
                AvaloniaNameScope = nameScope;
            }

            public object RootObject { get; }
            public object? IntermediateRoot { get; set; }
            /// <summary>
            /// Falls back to the root object whenever no intermediate root has been set.
            /// </summary>
            public object IntermediateRootObject => IntermediateRoot ?? RootObject;
            public INameScope AvaloniaNameScope { get; }
            public object? ProvideTargetProperty { get; set; }
            /// <summary>
            /// The innermost pushed parent, or the intermediate root when the stack is empty, is
            /// what markup extensions treat as the object they set a value on.
            /// </summary>
            public object TargetObject => _parents.LastOrDefault() ?? IntermediateRootObject;
            /// <summary>
            /// Holds whatever the builder assigned just before calling ProvideValue; the builders
            /// reset it to null afterwards.
            /// </summary>
            public object TargetProperty => ProvideTargetProperty!;

            /// <summary>
            /// Lists this context's parents innermost first, followed by the parents of the parent
            /// provider, which makes resource lookups walk outward through nested templates up to
            /// the styles object.
            /// </summary>
            public IEnumerable<object> Parents =>
                Enumerable.Reverse(_parents).Concat(
                    (_parentProvider?.GetService(typeof(IAvaloniaXamlIlParentStackProvider)) as IAvaloniaXamlIlParentStackProvider)?.Parents ?? []);

            public void PushParent(object parent) => _parents.Add(parent);

            /// <summary>
            /// Calling this on an empty stack throws ArgumentOutOfRangeException, because RemoveAt
            /// receives -1.
            /// </summary>
            public void PopParent() => _parents.RemoveAt(_parents.Count - 1);

            /// <summary>
            /// The context answers the name scope and four of its own interfaces itself; every
            /// other service type is passed to the parent provider, or gives null when there is
            /// none.
            /// </summary>
            public object? GetService(Type serviceType)
            {
                if (serviceType == typeof(INameScope))
                    return AvaloniaNameScope;
                if (serviceType == typeof(IAvaloniaXamlIlParentStackProvider) || serviceType == typeof(IRootObjectProvider) ||
                    serviceType == typeof(IProvideValueTarget) || serviceType == typeof(IXamlTypeResolver))
                    return this;
                return _parentProvider?.GetService(serviceType);
            }

            /// <summary>
            /// Any prefix names the dock library's namespaces; a bare name is an Avalonia control.
            /// </summary>
            public Type Resolve(string qualifiedTypeName)
            {
                // IndexOf returns -1 when there is no colon, so a bare name is kept whole;
                // "np:GridPartsResizeBehavior" becomes "GridPartsResizeBehavior", and the search
                // then tries NP.Ava.UniDock, then NP.Ava.Visuals.Behaviors, then
                // Avalonia.Controls, whatever the prefix was.
                var name = qualifiedTypeName[(qualifiedTypeName.IndexOf(':') + 1)..];
                return Namespaces.Select(ns => ns.Assembly.GetType($"{ns.Namespace}.{name}")).FirstOrDefault(t => t is not null)
                       ?? throw new ArgumentException("Unable to resolve type " + qualifiedTypeName);
            }
        }
    }

    internal static class XamlIlHelpers
    {
        /// <summary>
        /// These PropertyInfo objects are assigned as ProvideTargetProperty while a nested markup
        /// extension is evaluated, so that extension sees it is filling Binding.RelativeSource or
        /// MultiBinding.Bindings instead of an Avalonia property.
        /// </summary>
        public static object? RelativeSourceProperty() => typeof(Binding).GetProperty(nameof(Binding.RelativeSource));

        public static object? BindingsProperty() => typeof(MultiBinding).GetProperty(nameof(MultiBinding.Bindings));
    }

    internal static class XamlDynamicSetters
    {
        /// <summary>
        /// The priority is written onto the binding itself before binding, so the same binding
        /// object carries it into OverlayBehavior.ContentProperty.
        /// </summary>
        public static void SetOverlayContent(AvaloniaObject target, BindingPriority priority, Binding binding)
        {
            binding.Priority = priority;
            target.Bind(OverlayBehavior.ContentProperty, binding);
        }
    }
}
