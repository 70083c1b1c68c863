using EnterpriseFramework.Validation.Rules;
namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// This is a regex pattern match checker.Patterns are defined in .Net Framework version 2.0 or latter version
    /// Pattern string must have a valid value used by Regex engine.
    /// </summary>
	public class PatternMatchAttribute : ValueCheckerAttribute
	{
		/// <summary>
		/// Error code 107 is set by the other constructor.
		/// </summary>
		public PatternMatchAttribute(string pattern) : this(null, pattern)
		{
		}
		public PatternMatchAttribute(string id, string pattern) : base(id)
		{
            ErrorCode = 107;
            Key = pattern;
		}

		public override ValidationRule CreateRule(
			IAggregatedRuleManager root, 
			IRuleBuilder treeBuilder)
		{
            // The pattern must be valid for the Regex engine.
            var ruleOut = treeBuilder.ValueBase.Pattern(this, (string)this.Key);
            return ruleOut;
		}
	}
}
