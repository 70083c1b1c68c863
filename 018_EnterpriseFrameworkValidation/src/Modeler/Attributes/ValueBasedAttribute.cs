using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// Value based check rule raw data
    /// </summary>
    public abstract class ValueBasedAttribute : RuleModelAttribute
	{
        /// <summary>
        /// Common base for rules that check the member's value itself.
        /// </summary>
        public ValueBasedAttribute(string id)
            : base(id)
		{
		}
	}
}
