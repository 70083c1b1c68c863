/*
 * Classifies assemblies for the license checks. IsMelroVanTrusted accepts the executing assembly
 * itself, or any assembly signed with the same non-empty public key. IsCorLibTrusted accepts
 * assemblies that pass either a public-key shape test or a match against a fixed public key token.
 * LicenseValidator uses both to skip stack frames, and LicenseManager uses the first to limit who
 * may create it.
 */
using System.Reflection;

namespace MelroVan.License
{
    sealed class MelroVanAssembly
    {
        static byte[] systemPublicKeyToken = new byte[] { 0xB0, 0x3F, 0x5F, 0x7F, 0x11, 0xD5, 0x0A, 0x3A };

        //在这里检查该Assembly是不是Microsoft的.net标准库
        internal static bool IsCorLibTrusted(Assembly asm)
        {
            return IsStandardLibrary(asm) || IsSystemAssembly(asm);
        }

        /// <summary>
        /// Check whether an assembly is the MelroVan Assembly or not.
        /// The purpose of this method is to check whether an assembly is
        /// the assembly within MelroVan or not.
        /// </summary>
        /// <param name="asm"></param>
        /// <returns></returns>
        internal static bool IsMelroVanTrusted(Assembly asm)
        {
            Assembly self = Assembly.GetExecutingAssembly();
            byte[] key = self.GetName().GetPublicKey();
            // The length check stops an unsigned build from trusting every other unsigned
            // assembly, since all their empty keys compare equal.
            return asm == self || (sameas(asm.GetName().GetPublicKey(), key) && key.Length > 0);
        }

        private static bool sameas(byte[] b1, byte[] b2)
        {
            if (b1 == null || b2 == null) return false;
            if (b1.Length != b2.Length) return false;
            for (int i = 0; i < b1.Length; i++)
                if (b1[i] != b2[i]) return false;
            return true;
        }

        private static bool IsStandardLibrary(Assembly asm)
        {
            byte[] pk = asm.GetName().GetPublicKey();
            // Passes only when the public key is exactly 16 bytes long and its ninth byte is 0x04.
            return (pk != null && pk.Length == 16 && pk[8] == 0x04);
        }

        private static bool IsSystemAssembly(Assembly asm)
        {
            byte[] token = asm.GetName().GetPublicKeyToken();
            // Unsigned assemblies have an empty token and so fail the length test.
            if (token != null && token.Length == systemPublicKeyToken.Length)
            {
                for (int i = 0; i < systemPublicKeyToken.Length; ++i)
                {
                    if (systemPublicKeyToken[i] != token[i])
                        return false;
                }
                return true;
            }
            return false;
        }
    }
}
