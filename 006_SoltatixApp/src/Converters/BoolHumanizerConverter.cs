/*
 * Turns a bool into one of two fixed texts for Avalonia bindings, and maps text back to a bool.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;

namespace Soltatix.App.Converters;

public class BoolHumanizerConverter(string trueText, string falseText) : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Any value that is not a bool, including null, throws instead of giving a fallback text.
        if (value is not bool b)
        {
            throw new InvalidOperationException("Value is not a bool");
        }
        
        if (!b)
            return falseText;

        return trueText;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is not string s)
        {
            throw new InvalidOperationException("Value is not a string");
        }
        
        // Only an exact, case-sensitive match of trueText gives true, and any other string gives
        // false.
        return s == trueText;
    }
}
