using System;
using System.Security.Cryptography;

namespace MelroVan.Security
{
    /// <summary>
    /// RSA key read from a CryptoAPI key blob: a strong-name key pair (.snk, a private key blob)
    /// or a public key blob. The public key of a signed assembly, like a public-only .snk, carries
    /// a 12-byte strong-name header (SigAlgId, HashAlgId, cbPublicKey) before the blob.
    /// </summary>
    class RSAKeyBlob
    {
        private const byte PUBLICKEYBLOB = 0x06;
        private const byte PRIVATEKEYBLOB = 0x07;
        private const int STRONG_NAME_HEADER = 12;

        private bool _valid = false;
        private bool _private = false;
        private RSAParameters _parameters;

        public RSAKeyBlob(byte[] blob)
        {
            if (blob == null)
                throw new ArgumentNullException("blob");

            int offset = 0;
            if (blob.Length > STRONG_NAME_HEADER && blob[0] != PUBLICKEYBLOB && blob[0] != PRIVATEKEYBLOB)
                offset = STRONG_NAME_HEADER;
            // Anything else, such as the 16-byte neutral key of the runtime libraries, is not a key.
            if (blob.Length <= offset || (blob[offset] != PUBLICKEYBLOB && blob[offset] != PRIVATEKEYBLOB))
                return;

            byte[] key = new byte[blob.Length - offset];
            Buffer.BlockCopy(blob, offset, key, 0, key.Length);
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.ImportCspBlob(key);
                    _private = key[0] == PRIVATEKEYBLOB;
                    _parameters = rsa.ExportParameters(_private);
                    _valid = true;
                }
            }
            catch (CryptographicException)
            {
                _valid = false;
                _private = false;
            }
        }

        public bool IsValidFile
        {
            get { return _valid; }
        }

        public bool HasPrivateKey
        {
            get { return _private; }
        }

        public RSAParameters RSAParameters
        {
            get { return _parameters; }
        }
    }
}
