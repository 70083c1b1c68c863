/*
 * Rejects the empty string by building the inherited comparer rule against string.Empty and
 * setting Negated, so a match becomes a failure.
 */
namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    using EnterpriseFramework.Validation.Rules;

    /// <summary>
    /// Specifies that the respective value must not be an empty string.
    /// </summary>
    public class NotEmptyStringAttribute : ValueCheckerAttribute
    {
        public NotEmptyStringAttribute(string id)
            : base(id)
        {
            ErrorCode = 100;
            // Set only here; the parameterless constructor chains to this one, so both get the
            // empty key.
            Key = string.Empty;
        }
        public NotEmptyStringAttribute()
            : this(null)
        {
            ErrorCode = 100;
        }
        public override ValidationRule CreateRule(IAggregatedRuleManager root, EnterpriseFramework.Validation.Rules.IRuleBuilder treeBuilder)
        {
            var c = base.CreateRule(root, treeBuilder);
            c.Negated = true;
            return c;
        }
    }
}
