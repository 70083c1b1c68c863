/*
 * Adds one rule, or an array of rules, into a group manager.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public interface IAggregate
    {
        void Group(IAggregatedRuleManager group, ValidationRule rules);
        void GroupAll(IAggregatedRuleManager group, ValidationRule[] rules);
    }
}
