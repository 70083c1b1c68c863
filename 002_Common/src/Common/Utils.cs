/*
 * Finds a process by name that runs under the same Windows account as the calling code, using
 * Win32 calls through P/Invoke. GetCurrentUserProcess checks each match with IsCurrentUserProcess,
 * which compares the caller's SID with the SID owning the candidate's token. That SID comes from
 * DumpUserInfo opening the process token, PerformDump reading its TokenUser data, and
 * DumpAccountSid turning the SID into its string form. Any failure along the way gives an empty or
 * null SID, which matches nothing.
 */
namespace Common {
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Text;

    public class Utils {
        #region Constructor
        public Utils() { }

        #endregion

        [DllImport("advapi32")]
        static extern bool OpenProcessToken(IntPtr ProcessHandle, Int32 DesiredAccess,
                                            ref IntPtr TokenHandle);

        [DllImport("kernel32")]
        static extern IntPtr GetCurrentProcess();

        //Defined in winnt.h
        public const int TOKEN_QUERY = 0x00000008;
        //--------------- TokenInformationClass Enum Values

        private enum TOKEN_INFORMATION_CLASS {
            /// <summary>
            /// Values count up from 1 in the same order as the Win32 enumeration, so inserting or
            /// reordering members changes the numbers passed to GetTokenInformation.
            /// </summary>
            TokenUser = 1,
            TokenGroups,
            TokenPrivileges,
            TokenOwner,
            TokenPrimaryGroup,
            TokenDefaultDacl,
            TokenSource,
            TokenType,
            TokenImpersonationLevel,
            TokenStatistics,
            TokenRestrictedSids,
            TokenSessionId
        }

        [DllImport("advapi32", CharSet = CharSet.Auto)]
        static extern bool GetTokenInformation(IntPtr hToken, TOKEN_INFORMATION_CLASS
                tokenInfoClass, IntPtr TokenInformation, int tokeInfoLength, ref int reqLength);

        [DllImport("kernel32")]
        static extern bool CloseHandle(IntPtr handle);

        const int ERROR_NO_MORE_ITEMS = 259;

        [DllImport("advapi32", CharSet = CharSet.Auto)]
        static extern bool LookupAccountSid([In, MarshalAs(UnmanagedType.LPTStr)] string lpSystemName,
             IntPtr pSid, StringBuilder Account, ref int cbName, StringBuilder DomainName,
              ref int cbDomainName, ref int peUse);

        [DllImport("advapi32", CharSet = CharSet.Auto)]
        static extern bool ConvertSidToStringSid(IntPtr pSID,
               [In, Out, MarshalAs(UnmanagedType.LPTStr)] ref string pStringSid);

        /// <summary>
        /// Layout mirrors the native SID_AND_ATTRIBUTES, a SID pointer followed by a 32-bit
        /// attribute word, so Marshal.PtrToStructure can read it.
        /// </summary>
        public struct _SID_AND_ATTRIBUTES
        {
            public IntPtr Sid;
            public int Attributes;
        }

        private struct TOKEN_USER
        {
            public _SID_AND_ATTRIBUTES User;
        }

        /// <summary>
        /// Returns the first matching process, or null when none is found or owned by the current
        /// user.
        /// </summary>
        public static Process GetCurrentUserProcess(string processName) {
            var process = Process.GetProcessesByName(processName)
                .FirstOrDefault(p =>
                {
                    try
                    {
                        // Reading Handle can throw for processes this account may not open; those
                        // are treated as not owned.
                        return IsCurrentUserProcess(p.Handle);
                    }
                    catch
                    {
                        return false;
                    }
                });

            return process;
        }

        private static bool IsCurrentUserProcess(IntPtr hwnd) {
            // String SIDs are compared ignoring case, so "S-1-5-21-..." in upper or lower case
            // counts as equal.
            String currentUser = WindowsIdentity.GetCurrent().User.Value;

            String SID = DumpUserInfo(hwnd);
            return String.Compare(SID, currentUser, true) == 0;
        }

        static String DumpUserInfo(IntPtr pToken) {
            var tokenHandle = IntPtr.Zero;
            var SID = String.Empty;
            try {
                // Receives a process handle and opens that process's token with query access only;
                // the token handle is closed only when opening succeeded.
                var opened = OpenProcessToken(pToken, TOKEN_QUERY, ref tokenHandle);
                if (opened)
                {
                    PerformDump(tokenHandle, out SID);
                    CloseHandle(tokenHandle);
                }
                return SID;
            }
            catch (Exception) {
                return string.Empty;
            }
        }

        static void PerformDump(IntPtr token, out String SID) {
            // The 256-byte buffer receives the TOKEN_USER record, and the SID it points to is
            // stored in the same buffer.
            var pUser = Marshal.AllocHGlobal(256);
            SID = String.Empty;
            try
            {
                int length = 256;
                var fSuccess = GetTokenInformation(token, TOKEN_INFORMATION_CLASS.TokenUser, pUser, length, ref length);

                var user = (TOKEN_USER)Marshal.PtrToStructure(pUser, typeof(TOKEN_USER));
                // The SID pointer refers to memory inside pUser, so it must be converted here,
                // before the finally block frees the buffer.
                SID = DumpAccountSid(user.User.Sid);
            }
            catch (Exception)
            {
            }
            finally
            {
                Marshal.FreeHGlobal(pUser);
            }
        }

        static string DumpAccountSid(IntPtr SID) {
            var domain_length = 0;
            var name_length = 0;
            var peUse = 0;
            StringBuilder name = null;
            StringBuilder domain = null;

            // First call is to find out how big the buffers need to be.
            String SIDString;
           // Passes null buffers and zero lengths so the call reports the sizes it needs in
           // name_length and domain_length.
           var ret = LookupAccountSid(null, SID, name, ref name_length, domain, ref domain_length, ref peUse);
            if(ret)
                if (Marshal.GetLastWin32Error() == ERROR_NO_MORE_ITEMS)
                    return "Error";
            try
            {
                name = new StringBuilder(name_length);
                domain = new StringBuilder(domain_length);

                // Second call was to actually get the data.
                ret = LookupAccountSid(null, SID, name, ref name_length, domain, ref domain_length, ref peUse);
            }
            catch (Exception)
            {
            }
            finally
            {
            }

            string stringSid = null;
            // The returned value comes only from this conversion and stays null if it fails, which
            // IsCurrentUserProcess then treats as a mismatch.
            ConvertSidToStringSid(SID, ref stringSid);

            return stringSid;
        }
    }
}
