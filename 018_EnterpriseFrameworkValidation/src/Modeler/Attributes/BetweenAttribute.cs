/*
 * Describes an interval as one And of a GreaterThan rule and a SmallerThan rule, both built
 * through those two attributes. CreateRule also writes the parsed bounds into the inherited
 * fields, which the And node reads because it is identified by this attribute.
 */
using EnterpriseFramework.Validation.Rules;
using EnterpriseFramework.Validation;
using EnterpriseFramework.Validation.Modeler.Attributes;


namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// Specifies an interval using two boundaries a lower and an upper one.
    /// </summary>
    public class BetweenAttribute : RangeCheckerAttribute
    {
        private bool _equalUpper;
        private bool _equalLower;
        private object _lower;
        private object _upper;
        
        public BetweenAttribute(object greaterThan, object smallerThan)
            : this(greaterThan, true, smallerThan, true)
        {
            ErrorCode = 106;
        }

        /// <summary>
        /// Each flag applies to the value just before it: orEqualUpper to greaterThan, and
        /// orEqualLower to smallerThan.
        /// </summary>
        public BetweenAttribute(object greaterThan, bool orEqualUpper, object smallerThan, bool orEqualLower)
        {
            ErrorCode = 106;
            _equalUpper = orEqualUpper;
            _equalLower = orEqualLower;
            _lower = smallerThan;
            _upper = greaterThan;
        }

        public override ValidationRule CreateRule(IAggregatedRuleManager root, 
            IRuleBuilder ruleBuilder)
        {
            // The smallerThan value feeds SmallerThanAttribute. Only the returned And is
            // registered by the tree builder; these two inner attributes are not.
            ValidationRule smaller = new SmallerThanAttribute(_lower,_equalLower).CreateRule(root, ruleBuilder);
            smaller.Priority = 2;
            ValidationRule grater = new GreaterThanAttribute(_upper, _equalUpper).CreateRule(root, ruleBuilder);
            grater.Priority = 1;
            long upperBound = 0;
            // A bound whose text is not a long leaves 0, and a null bound throws here. Example:
            // Between(5, 10) stores GreaterThan = Minimum = 5 and smallerthan = 10.
            long.TryParse(_upper.ToString(), out upperBound);
            GreaterThan = upperBound;
            // The messages with an exclusive lower bound read it from Minimum.
            Minimum = upperBound;
            orEqualUper = _equalUpper;
            long lowerBound = 0;
            long.TryParse(_lower.ToString(), out lowerBound);
            smallerthan = lowerBound;
            orEqualLower = _equalLower;
            IAggregatedRuleManager ander = ruleBuilder.Group.And(this);
            ruleBuilder.Group.GroupAll(ander, new ValidationRule[] { smaller, grater });
            return (ValidationRule)ander;
        }
    }
}
