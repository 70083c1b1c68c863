/*
 * Hashes a password with MD5 over its UTF-16 (Encoding.Unicode) bytes and returns the 16-byte
 * digest as 32 lowercase hex characters, each byte written as two digits, e.g. 0x0A becomes "0a".
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace EnterpriseFramework.Security
{
    public class CypherPasswordCreator
    {
        public static string CreatePassword(string plainPassword)
        {
            if (plainPassword == null)
                throw new ArgumentNullException("password");

            byte[] buffPlanPass = Encoding.Unicode.GetBytes(plainPassword);

            MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
            byte[] result = provider.ComputeHash(buffPlanPass);


            var sb = new StringBuilder();
            foreach (byte b in result)
            {
                sb.AppendFormat(b.ToString("x2"));
            }

            return sb.ToString();
        }
    }
}
