/*
 * Maps the aggregation context's override mode to a concrete aggregation strategy and attaches the
 * context to that strategy before returning it.
 */
using System;
using EnterpriseFramework.Security;
using EnterpriseFramework.Security.PermissionControl.Strategies;

namespace EnterpriseFramework.Security.PermissionControl
{
	internal class AccessStrategyFactory
	{
		internal static IAggregateStrategy Create(IAggregatonContext context, PermissionConditionCheckDelegate predicate)
		{
			StrategyBase s = null;
			// Only Strict passes the caller's predicate on. Shallow and IncludePreviousDemands
			// share one strategy type. Any other mode, such as Custom, leaves s null and throws.
			switch (context.Policy.Overriden)
			{
				case OverridenMode.Strict:
					s = new StrictStrategy(predicate);
					break;

				case OverridenMode.ExceptionByUser:
					s = new UserOverrideStrategy();
					break;

                case OverridenMode.Shallow:
                case OverridenMode.IncludePreviousDemands:
                    s = new ShallowStrategy();
				    break;

				default:
					break;
			}
			if (s == null)
				throw new Exception("Not a valid OverridenMode");
			s.Context = context;
			return s;
		}
	}
}
