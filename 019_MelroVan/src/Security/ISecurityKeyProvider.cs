/*
 * Supplies an RSA provider and reports whether it holds the private key.
 */
using System.Security.Cryptography;
namespace MelroVan.Security

{
    public interface ISecurityKeyProvider
    {
        RSACryptoServiceProvider RSA
        {
            get;
        }
        bool HasPrivateKey
        {
            get;
        }
    }

}
