using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.PermissionControl.Strategies
{
    /// <summary>
    /// Check the access for requested permissions. 
    /// If there are permission directly for user, they will override others. 
    /// </summary>
    class UserOverrideStrategy : StrategyBase
    {

        /// <summary>
        /// Splits entries into the user's own and everyone else's; the result always equals the
        /// user-entry check.
        /// </summary>
        public override bool[] CheckAccess(ILoginCredential credential, PermissionResult[] results)
        {
            List<bool> resulst = new List<bool>();
            results = Makeup(results);
            var CreatedItems = CreateValues(credential, results, null);

            foreach (var op in Context.RequestedList)
            {
                var othersPermission = CreatedItems.Where(x =>
                    x.PermissionResult.OperationName == op.Name
                    && x.PermissionResult.Actor != credential.User.ID);
                // All() on an empty set is true, so having no entries counts as access.
                var othersAccess = othersPermission.All(x => x.Access);

                var userPermission =
                    CreatedItems.Where(x => x.PermissionResult.OperationName == op.Name
                       && x.PermissionResult.Actor == credential.User.ID);

                // With no user-specific entries this is true, so the operation is allowed even if
                // role entries deny it.
                var userAccess = userPermission.All(x => x.Access);

                // Both branches add the same value, so othersAccess has no effect on the result.
                if (!othersAccess)
                {
                    resulst.Add(userAccess == true ? true : false);
                    continue;
                }
                resulst.Add(userAccess == true ? true : false);
            }
            return resulst.ToArray();
        }
    }
}
