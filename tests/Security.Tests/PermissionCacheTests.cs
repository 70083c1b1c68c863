/*
 * Checks that PermissionCache keeps the user per thread: a user set on the test's thread is
 * invisible on another thread, and ClearCache drops it.
 */
using System.Threading.Tasks;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management;
using Xunit;

namespace Security.Tests
{
    public class PermissionCacheTests
    {
        // The cache is kept per thread (by ThreadingHelper.GetThreadId, the managed thread id).
        [Fact]
        public void UserIsKeptPerThread()
        {
            var user = new User { QualifiedName = "cache-user" };
            PermissionCache.Instance.SetUser(user);
            try
            {
                Assert.Same(user, PermissionCache.Instance.GetUser());
                // LongRunning gives the task a dedicated thread, so waiting on Result cannot run
                // it inline on the test's own thread.
                var other = new Task<User>(() => PermissionCache.Instance.GetUser(), TaskCreationOptions.LongRunning);
                other.Start();
                Assert.Null(other.Result);
            }
            finally
            {
                // Cleared in finally so this thread's user cannot leak into later tests on the
                // same thread.
                PermissionCache.Instance.ClearCache();
            }
            Assert.Null(PermissionCache.Instance.GetUser());
        }
    }
}
