/*
 * Keeps the current user and that user's permission list for each thread, keyed by the value
 * ThreadingHelper gives for the calling thread. Instance is the single shared cache. GetContainer
 * fills a thread's entry on first use from the repository's hierarchy permissions for GetUser.
 * SetUser clears the thread's entries before storing the new user. When web-hosted, the user is
 * read from the authenticated data on every call instead of from the per-thread store.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Common;

namespace EnterpriseFramework.Security.Management
{
    public class PermissionCache
    {
        /// <summary>
        /// Entries are added by GetContainer and removed only by ClearCache, which SetUser also
        /// calls.
        /// </summary>
        private Dictionary<long, List<PermissionResult>> cachedMemory = new Dictionary<long, List<PermissionResult>>();
        private Dictionary<long, User> UserLst = new Dictionary<long, User>();
        public static readonly PermissionCache Instance = new PermissionCache();
        private PermissionCache()
        {

        }
        public static long GetThreadId
        {
            get { return ThreadingHelper.GetThreadId(); }
        }


        public List<PermissionResult> GetContainer()
        {
            // Only the first call on a thread queries the repository; later calls return the same
            // list until ClearCache removes it.
            if (!cachedMemory.ContainsKey(GetThreadId))
            {
                List<PermissionResult> permissions = new List<PermissionResult>();
                permissions = FillCache(GetUser());
                cachedMemory.Add(GetThreadId, permissions);
            }
            return cachedMemory[GetThreadId];
        }


        private List<PermissionResult> FillCache(User user)
        {
            var PermissionsInHierarchy = Repository.Instance.Permissions.GetHierarchyPermissionOfActor(user).ToList();
            return PermissionsInHierarchy;
        }


        public User GetUser()
        {
            if (WebHostingHelper.IsHosted)
            {
                // A null authenticated value yields a null user; otherwise the JSON is
                // deserialized and UserLst is not consulted.
                string data = WebHostingHelper.Authentication.GetAuthenticatedData();
                if (data == null) return null;
                var cim = new System.Web.Script.Serialization.JavaScriptSerializer();
                FakeLoginCredential credential = cim.Deserialize<FakeLoginCredential>(data);
                // QualifiedName is URL-decoded before the user is returned.
                credential.User.QualifiedName = HttpContext.Current.Server.UrlDecode(credential.User.QualifiedName);
                return credential.User;
            }
            else
            {
                User result = null;
                if (UserLst.ContainsKey(GetThreadId)) result = UserLst[GetThreadId];
                return result;
            }
        }


        public void SetUser(User user)
        {
            // Clearing first removes any user already stored for this thread, so the following
            // Dictionary.Add does not throw on a duplicate key, and permissions cached for the
            // previous user are dropped.
            ClearCache();
            UserLst.Add(GetThreadId, user);
        }
        public void ClearCache()
        {
            if (cachedMemory.ContainsKey(GetThreadId))
                cachedMemory.Remove(GetThreadId);

            if (UserLst.ContainsKey(GetThreadId))
                UserLst.Remove(GetThreadId);
        }
    }
}
