using EnterpriseFramework.Validation.Rules;
using System;

namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// Specifies an upper bound for valid values.The test is either inclusive or not.
    /// </summary>
	public class SmallerThanAttribute : RangeCheckerAttribute
	{
		private IComparable _object;
		private bool _equal;
		/// <summary>
		/// Error code 104; the value must implement IComparable.
		/// </summary>
		public SmallerThanAttribute(string id, object value,bool equal)
		{
            ErrorCode = 104;
			Id = id;
			_object = (IComparable)value;
			_equal = equal;
		}

		public SmallerThanAttribute(object value, bool equal) : this(null,value,equal)
		{
            ErrorCode = 104;
		}
        public override EnterpriseFramework.Validation.Rules.ValidationRule CreateRule(IAggregatedRuleManager root, EnterpriseFramework.Validation.Rules.IRuleBuilder ruleBuilder)
		{
            // Reporting copy only; a non-numeric bound leaves smallerthan at 0.
            long lo = 0;
            long.TryParse(_object.ToString(), out lo);
            smallerthan = lo;
            // The messages of BaseEntity, BaseDTO and BindableDTO read the bound from Minimum.
            Minimum = lo;
            orEqualLower = _equal;
            // Upper bound only; the lower side is ignored.
            return ruleBuilder.ValueBase.Range(this,new Bound(BoundaryAffection.Ignore, null),new Bound((_equal) ? BoundaryAffection.Inclusive : BoundaryAffection.Exclusive,_object));
		}

	}
}
