// Stand-in for the NP.Ava.Visuals converters of the dock library (not served): the converters that
// the compiled dock templates (part 001) use.
using System.Globalization;
using Avalonia.Controls;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;

namespace NP.Ava.Visuals.Converters;

/// <summary>
/// Gives HorizontalValue for a horizontal (or unset) orientation and VerticalValue for a vertical one.
/// </summary>
public class OrientationConverter<T> : IValueConverter
{
    public T? HorizontalValue { get; set; }
    public T? VerticalValue { get; set; }

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value is Orientation.Vertical ? VerticalValue : HorizontalValue;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}

public class OrientationToHorizontalAlignmentConverter : OrientationConverter<HorizontalAlignment>;

public class OrientationToVerticalAlignmentConverter : OrientationConverter<VerticalAlignment>;

public class OrientationToDoubleConverter : OrientationConverter<double>;

public class OrientationToTransformConverter : OrientationConverter<Transform>;

/// <summary>
/// Wraps a control so that templates can reach it as Control.
/// </summary>
public class ToControlContainerConverter : IValueConverter
{
    public static ToControlContainerConverter Instance { get; } = new();

    public record ControlContainer(Control? Control);

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        new ControlContainer(value as Control);

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        (value as ControlContainer)?.Control;
}

/// <summary>
/// True when any of the values is true.
/// </summary>
public class OrConverter : IMultiValueConverter
{
    public static OrConverter Instance { get; } = new();

    public object? Convert(IList<object?> values, Type targetType, object? parameter, CultureInfo culture) =>
        values.Any(v => v is true);
}

public static class IntConverters
{
    public static readonly IValueConverter IsPositiveConverter = new FuncValueConverter<int, bool>(i => i > 0);
}
