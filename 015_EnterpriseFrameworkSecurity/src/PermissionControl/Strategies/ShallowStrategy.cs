using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.PermissionControl.Strategies
{
    /// <summary>
    /// Check the access for requested permissions. 
    /// If at least one key exists among the requested permission and the access is granted, it will grant access
    /// </summary>
    class ShallowStrategy : StrategyBase
    {

        /// <summary>
        /// Allows an operation when any matching entry, regardless of actor, grants access; it is
        /// denied when no entry matches.
        /// </summary>
        public override bool[] CheckAccess(ILoginCredential credential, PermissionResult[] results)
        {
            List<bool> resulst = new List<bool>();
            results = Makeup(results);
            var CreatedItems = CreateValues(credential, results, null);

            foreach (var op in Context.RequestedList)
            {
                // Entries are matched by operation name, not by signature.
                var pm = CreatedItems.Where(x => x.PermissionResult.OperationName == op.Name);
                var HasResult = pm.Any(x => x.Access);
                resulst.Add(HasResult);
            }
            return resulst.ToArray();
        }
    }
}
