/*
 * A group whose children can be appended with AddRule.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public interface IAggregatedRuleManager:IAggregatedRule
    {
        void AddRule(ValidationRule rule);
    }
}
