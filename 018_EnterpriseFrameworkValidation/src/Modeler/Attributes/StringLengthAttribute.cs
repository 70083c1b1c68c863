namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    using EnterpriseFramework.Validation.Rules;

    /// <summary>
    /// Checks the length of the value's string form against Minimum and Maximum, both inclusive.
    /// Error code 103.
    /// </summary>
    public class StringLengthAttribute : RangeCheckerAttribute, IContextValueProvider
    {
        /// <summary>
        /// The limits are the base's Minimum and Maximum, both 0 unless set, so the messages built
        /// from IRuleModelReference read the same values the range uses.
        /// </summary>
        public StringLengthAttribute()
            : this(null)
        {
            ErrorCode = 103;
        }

        public StringLengthAttribute(string id)
            : base(id)
        {
            ErrorCode = 103;
        }

        public override ValidationRule CreateRule(IAggregatedRuleManager root, IRuleBuilder treeBuilder)
        {
            return treeBuilder.ValueBase.Range(this, new Bound(BoundaryAffection.Inclusive, Minimum), new Bound(BoundaryAffection.Inclusive, Maximum));
        }

        /// <summary>
        /// Registers a sink so the range sees the length, not the raw value.
        /// </summary>
        public override void CreateValueSink(ValidationRule rule, IValueAccessProvider valueProvider)
        {
            valueProvider.RegisterValueSink(rule, this);
        }

        public void RetrieveValue(ValueReadContext context)
        {
            // A null value is left unchanged, so the range gets null rather than 0.
            if (context.Value != null)
            {
                // For "abc" the range sees 3 as an int.
                context.NewValue = context.Value.ToString().Length;
                context.NewType = typeof(int);
            }
        }
    }
}
