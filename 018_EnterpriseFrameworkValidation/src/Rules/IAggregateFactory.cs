/*
 * Creates group rules (startup, And, Or, Xor, Not), each identified by a model reference and
 * returned as a manager that accepts child rules. Every group except Startup also has an overload
 * taking a parent manager, for building nested trees. Startup is the root, and the consistency
 * check requires it to hold exactly one rule.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public interface IAggregateFactory:IAggregate
    {
        IAggregatedRuleManager Startup(IRuleModelReference name);

        IAggregatedRuleManager Xor(IRuleModelReference name);
        IAggregatedRuleManager Xor(IRuleModelReference name, IAggregatedRuleManager parent);

        IAggregatedRuleManager And(IRuleModelReference name);
        IAggregatedRuleManager And(IRuleModelReference name, IAggregatedRuleManager parent);

        IAggregatedRuleManager Or(IRuleModelReference name);
        IAggregatedRuleManager Or(IRuleModelReference name, IAggregatedRuleManager parent);

        IAggregatedRuleManager Not(IRuleModelReference name);
        IAggregatedRuleManager Not(IRuleModelReference name, IAggregatedRuleManager parent);
    }
}
