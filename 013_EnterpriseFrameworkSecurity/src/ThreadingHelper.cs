using System.Runtime.InteropServices;

namespace EnterpriseFramework.Security
{
    public class ThreadingHelper
    {
        [DllImport("Kernel32", EntryPoint = "GetCurrentThreadId", ExactSpelling = true)]
        public static extern int GetCurrentWin32ThreadId();

        static public int GetThreadId()
        {
            return GetCurrentWin32ThreadId();
        }
    }
}
