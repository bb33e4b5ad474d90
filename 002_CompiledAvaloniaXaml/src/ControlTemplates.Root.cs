/*
 * Supplies control templates as code. The constructor stores converters and brushes in Resources,
 * then adds one style per control type whose setter puts a ControlTemplate on the Template
 * property. Each template wraps a builder delegate. When Avalonia applies the template, the
 * builder receives a TemplateContext as its service provider and builds the visual tree, which is
 * returned with a name scope completed for that instance. The context lists this Styles object as
 * its only parent, which is how builders reach the resources registered here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using Avalonia.Media;
using Avalonia.Styling;
using NP.Ava.Visuals.Controls;

namespace CompiledAvaloniaXaml
{
    /// <summary>
    /// The visuals control templates: each control gets its template from its builder, and the
    /// resources the builders look up live here.
    /// </summary>
    public partial class ControlTemplates : Styles
    {
        public ControlTemplates()
        {
            // Turns an IsFocused flag into a highlight: true gives DodgerBlue, and false gives
            // null so another brush can win in BorderBrushConverter.
            Resources["FocusedBorderBrushConverter"] = new FuncValueConverter<bool, IBrush?>(isFocused => isFocused ? Brushes.DodgerBlue : null);
            // Takes the last non-null brush among the bound values: (Gray, DodgerBlue) gives
            // DodgerBlue and (Gray, null) gives Gray; if all are null the result is null.
            Resources["BorderBrushConverter"] = new FuncMultiValueConverter<IBrush?, IBrush?>(brushes => brushes.LastOrDefault(b => b is not null));
            Resources["PointerOverOpacityConverter"] = new FuncValueConverter<bool, double>(isPointerOver => isPointerOver ? 0.1 : 0);
            Resources["IsPressedOpacityConverter"] = new FuncValueConverter<bool, double>(isPressed => isPressed ? 0.2 : 0);
            // Keeps the strongest overlay, so pointer-over 0.1 with pressed 0.2 gives 0.2; an
            // empty list becomes a single 0 through DefaultIfEmpty, so Max does not throw.
            Resources["TheOpacityConverter"] = new FuncMultiValueConverter<double, double>(opacities => opacities.DefaultIfEmpty().Max());
            Resources["MostProminentInvertedBrush"] = Brushes.Black;
            Resources["SectionBackgroundBrush"] = Brushes.White;
            Resources["SectionBorderBrush"] = Brushes.Gray;

            Add(TemplateStyle<LabeledControl>(TemplateBuilders.BuildLabeledControlTemplate));
            Add(TemplateStyle<ComboBox>(TemplateBuilders.BuildComboBoxTemplate));
            Add(TemplateStyle<ContentControl>(TemplateBuilders.BuildContentPresenterTemplate));
            var buttonStyle = TemplateStyle<Button>(TemplateBuilders.BuildBorderTemplate);
            // Button keeps the border template and also gets the attached MainPartTemplate, built
            // from the content presenter builder.
            buttonStyle.Setters.Add(new Setter(AttachedProperties.MainPartTemplateProperty, Template(TemplateBuilders.BuildContentPresenter)));
            Add(buttonStyle);
        }

        /// <summary>
        /// Matches controls of TControl and sets their Template from the builder.
        /// </summary>
        private Style TemplateStyle<TControl>(Func<IServiceProvider, object> builder) where TControl : TemplatedControl =>
            new(x => x.OfType<TControl>())
            {
                Setters = { new Setter(TemplatedControl.TemplateProperty, Template(builder)) }
            };

        /// <summary>
        /// Each build gets a fresh name scope; the builders find this Styles' resources through
        /// the context.
        /// </summary>
        private ControlTemplate Template(Func<IServiceProvider, object> builder) =>
            new()
            {
                Content = (Func<IServiceProvider?, object?>)(_ =>
                {
                    // A fresh NameScope per build keeps names in one templated instance from
                    // clashing with another's.
                    var context = new TemplateContext(this, new NameScope());
                    var root = (Control)builder(context);
                    context.AvaloniaNameScope.Complete();
                    return new TemplateResult<Control>(root, context.AvaloniaNameScope);
                })
            };

        private static TemplateContext CreateContext(IServiceProvider serviceProvider) => (TemplateContext)serviceProvider;

        private sealed class TemplateContext(ControlTemplates styles, INameScope nameScope)
            : IServiceProvider, IAvaloniaXamlIlParentStackProvider
        {
            public object? IntermediateRoot { get; set; }
            public INameScope AvaloniaNameScope => nameScope;
            public IEnumerable<object> Parents => [styles];

            public object? GetService(Type serviceType) =>
                serviceType == typeof(INameScope) ? nameScope
                : serviceType == typeof(IAvaloniaXamlIlParentStackProvider) ? this
                : null;
        }
    }
}
