/*
 * Signs license details with an RSA private key read from a PEM file and checks signatures with
 * the matching public key. Both sides hash the UTF-8 bytes of LicenseDetails.ToString(), so a
 * signature matches only that exact string. The key files are read again on every call.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Soltatix.Licensing.Common.Models;

namespace Soltatix.Licensing.Common;

public class LicenseManager
{
    private string privateKeyPath;
    private string publicKeyPath;
    
    public LicenseManager(string privateKeyPath, string publicKeyPath)
    {
        this.privateKeyPath = privateKeyPath;
        this.publicKeyPath = publicKeyPath;
    }
    
    public string SignLicense(LicenseDetails licenseDetails)
    {
        var key = ReadAsymmetricKeyParameter();

        // BouncyCastle's SHA512withRSA uses PKCS#1 v1.5 padding, the same scheme VerifyData
        // applies below, so signatures made here check there.
        var signer = SignerUtilities.GetSigner("SHA512withRSA");
        signer.Init(true, key);

        var bytes = Encoding.UTF8.GetBytes(licenseDetails.ToString());
        
        signer.BlockUpdate(bytes, 0, bytes.Length);

        return Convert.ToBase64String(signer.GenerateSignature());
    }
    
    public bool VerifyLicense(License license)
    {
        var provider = GetPublicKeyCryptoProvider();
        // Invalid Base64 throws FormatException here, before any signature check.
        var signatureBytes = Convert.FromBase64String(license.Signature);
        var enc = new UTF8Encoding();
        var bytes = enc.GetBytes(license.Details.ToString());
        // Returns false on any mismatch, including a single altered field in the details string.
        return provider.VerifyData(bytes, CryptoConfig.MapNameToOID("SHA512"), signatureBytes);
    }

    private AsymmetricKeyParameter ReadAsymmetricKeyParameter()
    {
        using var reader = File.OpenText(privateKeyPath);
        return (AsymmetricKeyParameter)new PemReader(reader).ReadObject();
    }
    
    private RSACryptoServiceProvider GetPublicKeyCryptoProvider()
    {
        var provider = new RSACryptoServiceProvider();

        var rsaParams = DotNetUtilities
            .ToRSAParameters((Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters)
            new PemReader(new StringReader(File.ReadAllText(publicKeyPath))).ReadObject());
        
        provider.ImportParameters(rsaParams);

        return provider;
    }
}
