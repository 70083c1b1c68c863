/*
 * Bundles the inputs of one permission aggregation: the requested operations, the policy, the
 * strategy that combines stored results, and an optional predicate for rule-based results.
 * Strategies read this object through their Context, so it must be fully set up before a
 * strategy's CheckAccess runs.
 */
using System;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Registry;
using EnterpriseFramework.Security.PermissionControl.Strategies;

namespace EnterpriseFramework.Security.PermissionControl
{
	public class PermissionAggregator : IAggregatonContext
	{
		#region Constructor
		/// <summary>
		/// AccessStrategyFactory reads Policy from this object while choosing a strategy, so Policy
		/// is set before the Create call; init then sets it again to the same value.
		/// </summary>
		public PermissionAggregator(PermissionPolicy policy, Operation[] requestedList, PermissionConditionCheckDelegate predicate)
		{
			this.Policy = policy;
			this.Predicate = predicate;
			init(AccessStrategyFactory.Create(this, predicate), policy,  requestedList);
		}

        /// <summary>
        /// Rebuilds the policy from the given strategy's type, so any strategy outside the three
        /// known types is recorded as Custom. The strategy's Context is left as the caller set it.
        /// </summary>
        public PermissionAggregator(IAggregateStrategy strategy, MissingAttitudeMode missingAttitude, Operation[] requestedList, PermissionConditionCheckDelegate predicate)
		{
			var policy = new PermissionPolicy(getOverride(strategy), missingAttitude);
			this.Predicate = predicate;
			init(strategy, policy, requestedList);
		}

		private OverridenMode getOverride(IAggregateStrategy strategy)
		{
            // The factory maps both Shallow and IncludePreviousDemands to ShallowStrategy, so this
            // reverse mapping reports Shallow for either.
            if (strategy is ShallowStrategy)
                return OverridenMode.Shallow;
			else if (strategy is StrictStrategy)
				return OverridenMode.Strict;
			else if (strategy is UserOverrideStrategy)
				return OverridenMode.ExceptionByUser;
            else
				return OverridenMode.Custom;
		}

        /// <summary>
        /// A null or empty request list throws ArgumentException, so every CheckAccessCore call
        /// must ask for at least one operation.
        /// </summary>
        private void init(IAggregateStrategy strategy, PermissionPolicy policy, Operation[] requestedList)
		{
			if (requestedList == null || requestedList.Length == 0)
				throw new System.ArgumentException("requestedList can not be null or empty.");
			this.RequestedList = requestedList;
			this.Policy = policy;
			this.Aggregator = strategy;
		}

		#endregion //Constructor

		#region IAggregatonContext Members

		public Operation[] RequestedList { get; private set; }

		public PermissionPolicy Policy { get; private set; }

		public IAggregateStrategy Aggregator { get; private set; }

		#endregion

		public PermissionConditionCheckDelegate Predicate { get; set; }
	}
}
