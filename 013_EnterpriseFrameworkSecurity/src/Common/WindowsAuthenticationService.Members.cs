/*
 * Keeps sign-in data for Windows-authenticated requests in a process-wide dictionary keyed by the
 * current request's Windows user name, plus one shared anonymous value. SignIn, SignOut and
 * GetAuthenticatedData each resolve that name from HttpContext.Current and do nothing, or return
 * null, when there is none; the key and cookie arguments are not used. IsAuthenticated and
 * IsAnonymous are read from the same stored state.
 */
using System.Collections.Concurrent;
using System.Web;

namespace EnterpriseFramework.Security.Common
{
    /// <summary>
    /// Under Windows authentication the request carries the Windows user and no ticket, so the data
    /// signed in is kept here per Windows user name.
    /// </summary>
    public partial class WindowsAuthenticationService
    {
        /// <summary>
        /// Static, so every instance and every request share it; the concurrent dictionary lets
        /// parallel requests read and write it.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> _authenticatedData = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// One value for the whole process, not per user: each AnonymousSignIn overwrites it for
        /// everyone.
        /// </summary>
        private static string _anonymousData;

        private static string WindowsUserName
        {
            get
            {
                var context = HttpContext.Current;
                // Yields null outside a web request or for an unauthenticated user, which turns
                // the methods below into no-ops.
                if (context != null && context.User != null && context.User.Identity.IsAuthenticated)
                    return context.User.Identity.Name;
                return null;
            }
        }

        public void SignIn(string key, string data, bool createPersistentCookie)
        {
            var name = WindowsUserName;
            if (name != null)
                _authenticatedData[name] = data;
        }

        public void SignOut()
        {
            var name = WindowsUserName;
            string removed;
            if (name != null)
                _authenticatedData.TryRemove(name, out removed);
        }

        public string GetAuthenticatedData()
        {
            var name = WindowsUserName;
            string data;
            if (name != null && _authenticatedData.TryGetValue(name, out data))
                return data;
            return null;
        }

        public void AnonymousSignIn(string key, string data, bool createPersistentCookie)
        {
            _anonymousData = data;
        }

        public string GetAnonymousAuthenticatedData()
        {
            // Returns an empty string when nothing is stored, while IsAnonymous tests the field
            // itself.
            return _anonymousData ?? string.Empty;
        }

        public bool IsAuthenticated
        {
            get { return GetAuthenticatedData() != null; }
        }

        public bool IsAnonymous
        {
            get { return _anonymousData != null; }
        }
    }
}
