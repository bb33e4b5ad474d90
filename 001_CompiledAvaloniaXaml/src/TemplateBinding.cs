using Avalonia;
using Avalonia.Data;

namespace CompiledAvaloniaXaml
{
    /// <summary>
    /// The builders bind with control.Bind(property, new TemplateBinding(source)). Avalonia's own
    /// TemplateBinding is also an observable, so that call would take the observable overload at
    /// local-value priority, which Avalonia refuses; this binding to the templated parent's
    /// property goes through the binding overload at template priority.
    /// </summary>
    internal sealed class TemplateBinding : Binding
    {
        public TemplateBinding(AvaloniaProperty property)
            : base(property.IsAttached ? $"({property.OwnerType.Name}.{property.Name})" : property.Name)
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent);
            Priority = BindingPriority.Template;
            TypeResolver = (_, _) => property.OwnerType;
        }
    }
}
