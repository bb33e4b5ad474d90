using System;
using System.Linq;

namespace Soltatix.Utils.Helpers;

public class RandomHelpers
{
    private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
    private const string Digits = "0123456789";
    private static readonly Random Random = new();

    public static string RandomString(int length)
    {
        // Uses the shared non-cryptographic Random, so these strings are predictable.
        return new string(Enumerable.Repeat(Chars, length)
            .Select(s => s[Random.Next(s.Length)])
            .ToArray());
    }
    
    /// <summary>
    /// The result is parsed as an int, so leading zeros are lost ("0042" becomes 42) and lengths
    /// above 9 can overflow.
    /// </summary>
    public static int RandomCode(int length)
    {
        return int.Parse(new string(Enumerable.Repeat(Digits, length)
            .Select(s => s[Random.Next(s.Length)])
            .ToArray()));
    }
}
