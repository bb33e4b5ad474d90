/*
 * Unit tests for the shared helpers that need no server fixture. They cover PermissionKey parsing,
 * printing and equality, and the hashing, password and credential helpers in CryptoHelpers. They
 * also cover the random and string helpers. Each test uses fixed inputs or only checks the shape
 * of random output.
 */
using Soltatix.Utils.Dtos;
using Soltatix.Utils.Helpers;
using Xunit;

namespace Soltatix.Tests;

public class UtilsTests
{
    /// <summary>
    /// The empty nested class only supplies a type to For&lt;Order&gt; and ForAll&lt;Order&gt;; the
    /// parse comparison shows its resource name comes out as "Order".
    /// </summary>
    private class Order;

    [Fact]
    public void PermissionKey_ParsesIdAndWildcardKeys_AndPrintsThemBack()
    {
        var key = PermissionKey.Parse("Order.5.Read");
        Assert.Equal(("Order", (int?)5, AccessType.Read, false), (key.ResourceName, key.ResourceId, key.AccessType, key.IsWildcard));
        Assert.Equal(PermissionKey.For<Order>(5, AccessType.Read), key);

        // The access part parses case-insensitively but prints in canonical casing, and "*" gives
        // a wildcard with a null id; reparsing ToString round-trips to an equal key.
        var wildcard = PermissionKey.Parse("Order.*.write");
        Assert.True(wildcard.IsWildcard);
        Assert.Null(wildcard.ResourceId);
        Assert.Equal("Order.*.Write", wildcard.ToString());
        Assert.Equal(wildcard, PermissionKey.Parse(wildcard.ToString()));
    }

    /// <summary>
    /// Each case breaks the three-part Name.Id.Access shape: blank text, two parts, an empty or
    /// non-numeric id, or an access name the parser rejects.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("   ")]
    [InlineData("Order.Read")]
    [InlineData("Order..Read")]
    [InlineData("Order.x.Read")]
    [InlineData("Order.5.Delete")]
    public void PermissionKey_TryParse_RejectsMalformedKeys(string text)
    {
        Assert.False(PermissionKey.TryParse(text, out _));
        Assert.Throws<FormatException>(() => PermissionKey.Parse(text));
    }

    [Fact]
    public void PermissionKey_Wildcard_EqualsOnlyTheAllKeyOfItsAccessType()
    {
        // ToWildcard drops the id, so entity 7's Read key equals only the Read all-key; the
        // per-entity key itself does not.
        var perEntity = PermissionKey.For<Order>(7, AccessType.Read);
        Assert.True(perEntity.ToWildcard() == PermissionKey.ForAll<Order>(AccessType.Read));
        Assert.True(perEntity.ToWildcard() != PermissionKey.ForAll<Order>(AccessType.Write));
        Assert.True(perEntity != PermissionKey.ForAll<Order>(AccessType.Read));
        Assert.Equal(perEntity.GetHashCode(), perEntity.Copy().GetHashCode());
    }

    [Fact]
    public void CryptoHelpers_HashInTheirOwnFormats()
    {
        // SHA-256 is expected as uppercase hex without separators, MD5 as dash-separated uppercase
        // byte pairs.
        Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", CryptoHelpers.CreateSha256Hash("abc"));
        Assert.Equal("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", CryptoHelpers.MD5("abc"));
    }

    [Fact]
    public void CryptoHelpers_PasswordHashes_AreSalted_AndVerifyTheirPassword()
    {
        var hash = CryptoHelpers.CreatePasswordHash("abc");
        // Two hashes of the same password differ, yet each verifies, which shows every call salts
        // independently.
        Assert.NotEqual(hash, CryptoHelpers.CreatePasswordHash("abc"));
        Assert.True(CryptoHelpers.VerifyPasswordHash("abc", hash));
        Assert.False(CryptoHelpers.VerifyPasswordHash("abd", hash));
        // An unsalted hash stored before still verifies.
        Assert.True(CryptoHelpers.VerifyPasswordHash("abc", CryptoHelpers.CreateSha256Hash("abc")));
        Assert.False(CryptoHelpers.VerifyPasswordHash("abd", CryptoHelpers.CreateSha256Hash("abc")));
    }

    [Fact]
    public void CryptoHelpers_TryParseCredentials_SplitsUserAndPasswordOnOneColonOnly()
    {
        static string Base64(string text) => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text));
        // Input is Base64 of "user:password"; spaces around each part are trimmed, so " ann :
        // secret " yields ("ann", "secret").
        Assert.True(CryptoHelpers.TryParseCredentials(Base64(" ann : secret "), out var credentials));
        Assert.Equal(("ann", "secret"), credentials);
        Assert.False(CryptoHelpers.TryParseCredentials(Base64("ann:se:cret"), out credentials));
        // On failure the out value is reset to two empty strings rather than left partly filled.
        Assert.Equal((string.Empty, string.Empty), credentials);
        // Text that is not Base64 is rejected before any colon splitting.
        Assert.False(CryptoHelpers.TryParseCredentials("ann:secret", out _));
    }

    [Fact]
    public void RandomHelpers_DrawFromTheirCharsets()
    {
        var random = CryptoHelpers.GenerateRandomString(40);
        Assert.Equal(40, random.Length);
        // GenerateRandomString draws only uppercase ASCII letters and digits; RandomCode(4) stays
        // within 0 to 9999.
        Assert.All(random, c => Assert.True(char.IsAsciiLetterUpper(c) || char.IsAsciiDigit(c)));
        Assert.Equal(12, RandomHelpers.RandomString(12).Length);
        Assert.InRange(RandomHelpers.RandomCode(4), 0, 9999);
    }

    [Fact]
    public void StringHelpers_TruncatesLongInputAndPadsShortInput()
    {
        // "abcdef" cut to 3 keeps "abc" and appends the full suffix; "ab" at 4 is space-padded to
        // "ab  " and, per the expected value, ends with a single ".".
        Assert.Equal("abc...", StringHelpers.TruncateAndPadString("abcdef", 3, "..."));
        Assert.Equal("ab  .", StringHelpers.TruncateAndPadString("ab", 4, "..."));
    }
}
