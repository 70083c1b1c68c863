/*
 * Actor subclass for roles, tied to an application ID and a scope name that starts as "Default",
 * the same text as Scope.DefaultApplicationScope.
 */
using System;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Common;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class Role : Actor
    {
        public Role()
        {
            ScopeName = "Default";
        }

        public int ApplicationID { get; set; }
        public string ScopeName { get; set; }
    }
}
