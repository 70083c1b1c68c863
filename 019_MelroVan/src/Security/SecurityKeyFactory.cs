/*
 * Turns key material into an ISecurityKeyProvider that exposes an RSACryptoServiceProvider and
 * says whether a private key is present. SecurityKeyFactory picks the provider: SnkKeyProvider for
 * key blobs and signed assemblies, CertificateKeyProvider for certificate bytes, and
 * PfxKeyProvider for password-protected PFX data. CreateByFile reads a file and routes it by
 * extension to the matching Create method.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace MelroVan.Security
{
    public class SecurityKeyException : Exception
    {
        public SecurityKeyException(string msg)
            : base(msg)
        { }
    }

    public static class SecurityKeyFactory
    {
        public static ISecurityKeyProvider CreateByFile(string fileName, string pw)
        {
            // The extension is lower-cased, so ".PFX" and ".pfx" take the same branch. Any other
            // extension, including none, throws SecurityKeyException.
            string ext = Path.GetExtension(fileName).ToLower();
            switch (ext)
            {
                case ".cer":
                    return CreateByX509(File.ReadAllBytes(fileName));
                case ".pfx":
                    // The password is used only on this branch; the other formats ignore pw.
                    return CreateByPfx(File.ReadAllBytes(fileName), pw);
                case ".snk":
                    return CreateBySnk(File.ReadAllBytes(fileName));
                case ".dll":
                case ".exe":
                    // Loads the assembly from the path and builds the provider from its public key
                    // alone.
                    return CreateByAssembly(Assembly.LoadFile(fileName));
                default:
                    throw new SecurityKeyException("does not support extension for " + fileName);
            }
        }

        public static ISecurityKeyProvider CreateByAssembly(Assembly asm)
        {
            // A null public key is treated as an unsigned assembly and throws
            // SecurityKeyException.
            byte[] publicKey = asm.GetName().GetPublicKey();
            if (publicKey == null)
                throw new SecurityKeyException("the assembly has not been signed!");
            return new SnkKeyProvider(publicKey);
        }

        public static ISecurityKeyProvider CreateBySnk(byte[] snk)
        {
            return new SnkKeyProvider(snk);
        }

        public static ISecurityKeyProvider CreateByX509(byte[] cert)
        {
            return new CertificateKeyProvider(cert);
        }

        public static ISecurityKeyProvider CreateByPfx(byte[] pfx, string pw)
        {
            return new PfxKeyProvider(pfx, pw);
        }
    }

    class SnkKeyProvider : ISecurityKeyProvider
    {
        private RSACryptoServiceProvider _provider;
        private bool _has = false;

        public SnkKeyProvider(byte[] snk)
        {
            if (snk == null)
                throw new ArgumentNullException("snk");

            RSAKeyBlob blob = new RSAKeyBlob(snk);
            if (!blob.IsValidFile)
                throw new SecurityKeyException("invalid snk key pair.");

            // HasPrivateKey is fixed here from the blob and is not read later from the RSA
            // provider.
            _has = blob.HasPrivateKey;

            _provider = new RSACryptoServiceProvider();
            _provider.ImportParameters(blob.RSAParameters);
        }

        public RSACryptoServiceProvider RSA
        {
            get { return _provider; }
        }

        public bool HasPrivateKey
        {
            get { return _has; }
        }
    }

    class CertificateKeyProvider : ISecurityKeyProvider
    {
        private X509Certificate2 _cert;

        public CertificateKeyProvider(byte[] ceritificate)
        {
            if (ceritificate == null)
                throw new ArgumentNullException("ceritificate");

            _cert = new X509Certificate2(ceritificate);
        }

        public RSACryptoServiceProvider RSA
        {
            // The as cast yields null when the certificate's key is not an
            // RSACryptoServiceProvider.
            get { return _cert.PublicKey.Key as RSACryptoServiceProvider; }
        }

        public bool HasPrivateKey
        {
            // Always false for this provider, whatever the certificate bytes hold.
            get { return false; }
        }
    }

    class PfxKeyProvider : ISecurityKeyProvider
    {
        private X509Certificate2 _cert;

        public PfxKeyProvider(byte[] data, string pw)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            _cert = new X509Certificate2(data, pw);
        }

        public RSACryptoServiceProvider RSA
        {
            // Null when the certificate has no private key or its key is not an
            // RSACryptoServiceProvider.
            get { return _cert.PrivateKey as RSACryptoServiceProvider; }
        }

        public bool HasPrivateKey
        {
            get { return _cert.HasPrivateKey; }
        }
    }
}
