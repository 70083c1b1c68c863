/*
 * Checks that a value equals a fixed key, through the same comparer rule that
 * ValueCheckerAttribute builds.
 */
using EnterpriseFramework.Validation.Rules;
using System;

namespace EnterpriseFramework.Validation.Modeler.Attributes
{

	public class EqualsAttribute : ValueCheckerAttribute
	{
		public EqualsAttribute(object keyToCompare) : this(null, keyToCompare)
		{
            ErrorCode = 102;
		}
        public EqualsAttribute(string id, object keyToCompare) : base(id)
		{
            ErrorCode = 102;
			// A key that is not IComparable throws InvalidCastException at construction; null is
			// allowed.
			Key = (IComparable)keyToCompare;
		}
		public override ValidationRule CreateRule(
			IAggregatedRuleManager root, 
			EnterpriseFramework.Validation.Rules.IRuleBuilder treeBuilder)
		{
            return treeBuilder.ValueBase.Comparer(this, Key);
		}

	}
}
