/*
 * Rejects null by building the inherited comparer rule with a null key and setting Negated on it.
 */
namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    using EnterpriseFramework.Validation.Rules;


    /// <summary>
    /// Specifies that the respective value must not be null.
    /// </summary>
    public class NotNullAttribute : ValueCheckerAttribute
    {
        public NotNullAttribute()
            : this(null)
        {
            ErrorCode = 101;
        }

        public NotNullAttribute(string id)
            : base(id)
        {
            ErrorCode = 101;
            // With a null reference ComparerRule also matches Guid.Empty, so if the builder yields
            // one, an empty Guid fails too.
            Key = null;
        }

        public override ValidationRule CreateRule(IAggregatedRuleManager root, IRuleBuilder treeBuilder)
        {
            var c = base.CreateRule(root, treeBuilder);
            c.Negated = true;
            return c;
        }

    }
}
