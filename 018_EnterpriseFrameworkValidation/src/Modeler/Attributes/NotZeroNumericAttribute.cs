namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    using EnterpriseFramework.Validation.Rules;


    /// <summary>
    /// Compares against 0L and negates, so passes for anything not equal to zero. Error code 110.
    /// </summary>
    public class NotZeroNumericAttribute : ValueCheckerAttribute
    {
        public NotZeroNumericAttribute()
            : this(null)
        {
            ErrorCode = 110;
        }

        public NotZeroNumericAttribute(string id)
            : base(id)
        {
            ErrorCode = 110;
            // A long key; the comparer compares it by value with a member of any numeric type.
            Key = 0L;
        }

        public override ValidationRule CreateRule(IAggregatedRuleManager root, IRuleBuilder ruleBuilder)
        {
            var c = base.CreateRule(root, ruleBuilder);
            c.Negated = true;
            return c;
        }

    }
}
