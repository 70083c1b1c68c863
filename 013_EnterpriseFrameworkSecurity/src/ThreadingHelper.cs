using System.Runtime.InteropServices;
using System.Threading;

namespace EnterpriseFramework.Security
{
    public class ThreadingHelper
    {
        /// <summary>
        /// Native Kernel32 thread id, Windows only. It differs from the managed id that GetThreadId
        /// returns.
        /// </summary>
        [DllImport("Kernel32", EntryPoint = "GetCurrentThreadId", ExactSpelling = true)]
        public static extern int GetCurrentWin32ThreadId();

        /// <summary>
        /// The managed id of the current thread: Kernel32 is not there under Mono on Linux.
        /// </summary>
        static public int GetThreadId()
        {
            return Thread.CurrentThread.ManagedThreadId;
        }
    }
}
