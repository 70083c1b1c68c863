/*
 * Copies a SecureString into an ordinary managed string through a temporary unmanaged BSTR.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace MelroVan.StringUtility
{
    class StringUtil
    {
        internal static string GetString(System.Security.SecureString ss)
        {
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.SecureStringToBSTR(ss);
                return Marshal.PtrToStringBSTR(ptr);
            }
            catch
            {
                throw new MelroVanException("Could not get MachineID.");
            }
            finally
            {
                // Runs after the return value is produced and zeroes and frees the unmanaged copy.
                // Any conversion error reaches callers only as MelroVanException.
                Marshal.ZeroFreeBSTR(ptr);
            }
        }
    }
}
