/*
 * Shared argument checking for manager classes, plus a small holder for a User.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Principal;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    /// <summary>
    /// This class provide basic method for all managers of Security Manager subsystems
    /// </summary>
    public abstract class ManagerBase
    {
        /// <summary>
        /// Throws when called with no arguments or with a null array, then checks each argument in
        /// turn. Arrays and strings must be non-empty, and anything else must be non-null. A null
        /// item matches neither type test and so fails the null check.
        /// </summary>
        protected  void FailNullOrEmptyArgument(params object[] args)
        {
            Validator.ArgumentNullCheck.IfNullOrEmptyFail((Array)args);
            foreach (var item in args)
            {
                if (item is Array)
                    Validator.ArgumentNullCheck.IfNullOrEmptyFail((Array)item);
                else if (item is string)
                {
                    Validator.ArgumentNullCheck.IfNullOrEmptyFail((string)item);
                }
                else
                {
                    Validator.ArgumentNullCheck.IfNullFail(item);
                }
                
            }
        }
    }
    public class FakeLoginCredential
    {
        public User User { get; set; }
    }
}
