/*
 * Base for aggregation strategies. Subclasses implement CheckAccess over stored results and use
 * these helpers: one wraps results as PermissionValue objects, the other fills gaps for requested
 * operations that have no stored result. Context must be set, as AccessStrategyFactory does,
 * before Makeup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.PermissionControl
{
	public abstract class StrategyBase : IAggregateStrategy
	{
	    public abstract bool[] CheckAccess(ILoginCredential credential, PermissionResult[] results);

	    public IAggregatonContext Context { get; internal set; }

	    protected PermissionValue[] CreateValues(ILoginCredential login, PermissionResult[] resultList, 
            PermissionConditionCheckDelegate predicate)
		{
			var valueList = new List<PermissionValue>();

			foreach (var r in resultList)
				valueList.Add(new PermissionValue(r, login, predicate));

			return valueList.ToArray();
		}

		/// <summary>
		/// Each requested operation with no result of the same signature gets a synthetic result at
		/// the front of the list. Its Access follows the missing attitude, its actor is empty and
		/// it has no rule. Example: requested A and B, stored only B, Optimistic policy gives
		/// [A(true), B]. Stored results for operations that were not requested are kept.
		/// </summary>
		protected PermissionResult[] Makeup(PermissionResult[] resultList)
		{
			var returnList = new List<PermissionResult>();
			
			foreach (var op in Context.RequestedList)
			{
				var pr = resultList.FirstOrDefault(x => x.OperationSignature == op.Signature);
				if (pr == null)
				{
					var r = new PermissionResult();
					r.Access = Context.Policy.MissingAttitude == MissingAttitudeMode.Optimistic;
					r.Actor = Guid.Empty;
					r.OperationName = op.Name;
					r.OperationSignature = op.Signature;
					returnList.Add(r);
				}
			}
			returnList.AddRange(resultList);
			return returnList.ToArray();
		}
	}

}
