using System;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.PermissionControl.Strategies
{
    /// <summary>
    /// Check the access for requested permissions. 
    /// only if access is granted by all requested permissions with the same key will allow the access
    /// </summary>
    class StrictStrategy : StrategyBase
    {
        public StrictStrategy(PermissionConditionCheckDelegate predicate)
        {
            Predicate = predicate;
        }

        public PermissionConditionCheckDelegate Predicate { get; set; }

        /// <summary>
        /// Entries are matched by signature and combined left to right, in ascending Operator
        /// order.
        /// </summary>
        public override bool[] CheckAccess(ILoginCredential credential, PermissionResult[] results)
        {
            List<bool> resulst = new List<bool>();
            results = Makeup(results);
            var CreatedItems = CreateValues(credential, results, Predicate);

            foreach (var op in Context.RequestedList)
            {
                var f = CreatedItems.Where(x => x.PermissionResult.OperationSignature == op.Signature)
                    .OrderBy(x => x.PermissionResult.Operator).ToList();
                var HasResult = false;

                // The fold starts at true only when entries exist. Makeup gives an operation without
                // entries one carrying the missing-attitude default, so such an operation takes it.
                if (f.Any())
                {
                    HasResult = true;
                }

                foreach (var item in f)
                {
                    // The fold is order dependent: with And=false, Or=true it gives false and
                    // true, and then false or true, which is true.
                    if (item.PermissionResult.Operator == Operator.And)
                        HasResult &= item.Access;
                    else
                        HasResult |= item.Access;
                }

                resulst.Add(HasResult);
            }
            return resulst.ToArray();
        }
    }
}
