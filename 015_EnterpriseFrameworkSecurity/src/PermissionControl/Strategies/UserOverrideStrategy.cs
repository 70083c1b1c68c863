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
        /// Splits entries into the user's own and everyone else's; where the others deny, only the
        /// user's own entries can allow.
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

                // With no user-specific entries this is true.
                var userAccess = userPermission.All(x => x.Access);

                if (!othersAccess)
                {
                    resulst.Add(userPermission.Any() && userAccess);
                    continue;
                }
                resulst.Add(userAccess == true ? true : false);
            }
            return resulst.ToArray();
        }
    }
}
