/*
 * Turns a credential and an array of permission results into an array of boolean access decisions.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.PermissionControl
{
    public interface IAggregateStrategy
    {
        bool[] CheckAccess (ILoginCredential credential, PermissionResult[] results);
    }
}
