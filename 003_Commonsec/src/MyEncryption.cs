/*
 * Encrypts and decrypts Unicode strings with Triple DES, carrying the ciphertext as Base64.
 */
using System;
using System.Security.Cryptography;
using System.IO;

  

namespace Common.sec
{
    public class MyEncryption
    {
        /// <summary>
        /// The provider generates its own random key and IV, which this class neither stores nor
        /// exposes, so text encrypted by one instance can be decrypted only by that same instance.
        /// </summary>
        private TripleDESCryptoServiceProvider des =
            new TripleDESCryptoServiceProvider();

        private string EncryptString(string encryptValue)
        {
            byte[] encryptedBytes = System.Text.Encoding.Unicode.GetBytes(encryptValue);

            ICryptoTransform encryptor = des.CreateEncryptor();

            MemoryStream msEncrypt = new MemoryStream();

            CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);

            csEncrypt.Write(encryptedBytes, 0, encryptedBytes.Length);
            // FlushFinalBlock writes the padded last block; reading the MemoryStream before this
            // call would lose the tail of the ciphertext.
            csEncrypt.FlushFinalBlock();

            byte[] encryptedClearBytes = msEncrypt.ToArray();

            csEncrypt.Close();

            return System.Convert.ToBase64String(encryptedClearBytes);
        }
        private string DecryptString(string encryptedValue)
        {
            byte[] encryptedBytes = System.Convert.FromBase64String(encryptedValue);

            ICryptoTransform decryptor = des.CreateDecryptor();

            MemoryStream msDecrypt = new MemoryStream();

            CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);

            csDecrypt.Write(encryptedBytes, 0, encryptedBytes.Length);
            // Decryption also runs in write mode, with plaintext collecting in the MemoryStream; a
            // wrong key or bad padding throws CryptographicException here.
            csDecrypt.FlushFinalBlock();

            byte[] encryptedClearBytes = msDecrypt.ToArray();

            csDecrypt.Close();
            return System.Text.Encoding.Unicode.GetString(encryptedClearBytes);

        }



        


    }
}
