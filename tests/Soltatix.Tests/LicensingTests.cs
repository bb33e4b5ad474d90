/*
 * Signs a licence with a new 2048-bit RSA key pair, written as PEM files into a temporary folder.
 * It checks that LicenseManager verifies the licence, and that it rejects the same signature once
 * MaxServerCount differs. xUnit calls Dispose after each test, which deletes the folder.
 */
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto;
using Soltatix.Licensing.Common;
using Soltatix.Licensing.Common.Models;
using Xunit;

namespace Soltatix.Tests;

public class LicensingTests : IDisposable
{
    // The key pair lives in a folder of its own, never where the client reads its licence.
    private readonly string _keyFolder = Directory.CreateTempSubdirectory("soltatix-keys-").FullName;

    private LicenseManager CreateManagerWithNewKeyPair()
    {
        var generator = new RsaKeyPairGenerator();
        generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
        var keyPair = generator.GenerateKeyPair();
        var privatePath = Path.Join(_keyFolder, "private.pem");
        var publicPath = Path.Join(_keyFolder, "public.pem");
        // The private key is written as PKCS#8 and the public key as a plain PEM public key.
        // LicenseManager is given both paths.
        using (var writer = File.CreateText(privatePath))
            new PemWriter(writer).WriteObject(new Pkcs8Generator(keyPair.Private).Generate());
        using (var writer = File.CreateText(publicPath))
            new PemWriter(writer).WriteObject(keyPair.Public);
        return new LicenseManager(privatePath, publicPath);
    }

    /// <summary>
    /// Only maxServerCount varies. The dates are fixed, so two calls of Details(3) produce equal
    /// details, and a signature made from one verifies against the other.
    /// </summary>
    private static LicenseDetails Details(int maxServerCount) => new()
    {
        Version = LicenseVersion.V1,
        ShortCode = "TEST",
        CustomerInfo = new CustomerInfo("Customer", "customer@localhost"),
        MaxServerCount = maxServerCount,
        AttendanceEnabled = true,
        ExpiresAt = new DateTime(2030, 1, 1),
        CreatedAt = new DateTime(2026, 1, 1)
    };

    [Fact]
    public void SignedLicense_Verifies_AndFailsOnceADetailChanges()
    {
        var manager = CreateManagerWithNewKeyPair();
        var signature = manager.SignLicense(Details(3));

        Assert.True(manager.VerifyLicense(new License(Details(3), signature)));
        // Changing only MaxServerCount, from 3 to 30, must make the signature fail.
        Assert.False(manager.VerifyLicense(new License(Details(30), signature)));
    }

    public void Dispose() => Directory.Delete(_keyFolder, true);
}
