/*
 * Creates leaf rules with a fixed FactResult, true or false, tagged with the model reference. The
 * parent overloads also attach the new rule under the given node through a private
 * AggregateFactory.
 */
namespace EnterpriseFramework.Validation.Rules
{
    internal class FactFactory:IFactFactory
    {
        #region IFactFactory 成員

        public ValidationRule True(IRuleModelReference name)
        {
            return new TrueRule() { Identifier = name };
        }

        public ValidationRule True(IRuleModelReference name, IAggregatedRuleManager parent)
        {
            ValidationRule rule = True(name);
            _group.Group(parent, rule);
            return rule;
        }

        public ValidationRule False(IRuleModelReference name)
        {
            return new FalseRule() { Identifier = name };
        }

        public ValidationRule False(IRuleModelReference name, IAggregatedRuleManager parent)
        {
            ValidationRule rule = False(name);
            _group.Group(parent, rule);
            return rule;
        }

        #endregion

        /// <summary>
        /// Used only to attach rules; its AddRule call sets Parent and re-sorts the parent's
        /// children.
        /// </summary>
        private IAggregate _group = new AggregateFactory();

    }

}
