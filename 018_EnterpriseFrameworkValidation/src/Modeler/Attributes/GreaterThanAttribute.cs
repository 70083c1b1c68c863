using System;
using EnterpriseFramework.Validation.Rules;


namespace EnterpriseFramework.Validation.Modeler.Attributes
{
	/// <summary>
	/// Specifies a lower bound for valid values.The test is either inclusive or not.
	/// </summary>
	public class GreaterThanAttribute: RangeCheckerAttribute
	{
		private IComparable _object;
		private bool _equal;

		/// <summary>
		/// Error code 105; the value must implement IComparable.
		/// </summary>
		public GreaterThanAttribute(string id,object value,bool equal)
		{
            ErrorCode = 105;
			Id = id;
            _object = (IComparable)value;
			_equal = equal;
		}
        public GreaterThanAttribute(object value, bool equal)
            : this(null, value, equal)
		{
            ErrorCode = 105;
		}
        public override EnterpriseFramework.Validation.Rules.ValidationRule CreateRule(IAggregatedRuleManager root, EnterpriseFramework.Validation.Rules.IRuleBuilder ruleBuilder)
		{
            // The numeric copy exists only for reporting; a non-numeric bound leaves GreaterThan
            // at 0, while the rule itself uses the original object.
            long lo = 0;
            long.TryParse(_object.ToString(), out lo);
            GreaterThan = lo;
            // The messages of BaseEntity, BaseDTO and BindableDTO read the bound from Minimum.
            Minimum = lo;
            orEqualUper = _equal;
            // Lower bound only; the upper side is ignored.
            return ruleBuilder.ValueBase.Range(this, new Bound((_equal) ? BoundaryAffection.Inclusive : BoundaryAffection.Exclusive,_object),new Bound(BoundaryAffection.Ignore, null));
		}
	}
}
