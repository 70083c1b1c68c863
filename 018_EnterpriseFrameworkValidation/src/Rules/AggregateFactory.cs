/*
 * Builds the grouping nodes of a rule tree: a StartupRule root and And, Or, Xor and Not nodes,
 * each tagged with the given model reference. Group attaches a rule to a node through AddRule,
 * which also sets the rule's Parent and re-sorts the node's children by priority. The overloads
 * that take a parent create the node and attach it in one call. They return the new node so
 * further rules can be grouped under it.
 */
namespace EnterpriseFramework.Validation.Rules
{
    internal class AggregateFactory : IAggregateFactory, IAggregate
    {
        public void Group(IAggregatedRuleManager root, ValidationRule rule)
        {
            root.AddRule(rule);
        }

        public void GroupAll(IAggregatedRuleManager root, ValidationRule[] rules)
        {
            // Rules are added one at a time, so the parent's children are re-sorted after each
            // addition; a null array throws when enumerated.
            foreach (ValidationRule rule in rules)
            {
                Group(root, rule);
            }
        }

        public IAggregatedRuleManager Startup(IRuleModelReference name)
        {
            return new StartupRule() { Identifier = name };
        }

        public IAggregatedRuleManager And(IRuleModelReference name)
        {
            return new AndOperation() { Identifier = name };
        }

        public IAggregatedRuleManager Or(IRuleModelReference name)
        {
            return new OrOperation() { Identifier = name };
        }

        public IAggregatedRuleManager Xor(IRuleModelReference name)
        {
            return new XorOperation() { Identifier = name };
        }

        public IAggregatedRuleManager Not(IRuleModelReference name)
        {
            return new NotOperation() { Identifier = name };
        }

        public IAggregatedRuleManager And(IRuleModelReference name, IAggregatedRuleManager parent)
        {
            IAggregatedRuleManager rule = And(name);
            // The cast holds because each operation node derives from AggregatedRule and so from
            // ValidationRule.
            Group(parent, (ValidationRule)rule);
            return rule;
        }

        public IAggregatedRuleManager Xor(IRuleModelReference name, IAggregatedRuleManager parent)
        {
            IAggregatedRuleManager rule = Xor(name);
            Group(parent, (ValidationRule)rule);
            return rule;
        }

        public IAggregatedRuleManager Or(IRuleModelReference name, IAggregatedRuleManager parent)
        {
            IAggregatedRuleManager rule = Or(name);
            Group(parent, (ValidationRule)rule);
            return rule;
        }

        public IAggregatedRuleManager Not(IRuleModelReference name, IAggregatedRuleManager parent)
        {
            IAggregatedRuleManager rule = Not(name);
            Group(parent, (ValidationRule)rule);
            return rule;
        }
    }
}
