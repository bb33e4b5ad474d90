namespace Soltatix.Utils.Helpers;

public static class StringHelpers
{
    /// <summary>
    /// Inputs longer than maxLength get the suffix; shorter or equal ones are padded to maxLength
    /// and end with ".".
    /// </summary>
    public static string TruncateAndPadString(string input, int maxLength, string suffix)
    {
        if(input.Length > maxLength)
        {
            input = input.Substring(0, maxLength) + suffix;
        }
        else
        {
            input = input.PadRight(maxLength, ' ') + ".";
        }

        return input;
    }
}
