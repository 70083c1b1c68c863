/*
 * Gives access to three factories for building rule trees: group nodes, value-based rules and fact
 * rules. Each builder holds its own instances, and every read of a property returns the same
 * instance.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public class RuleTreeBuilder : IRuleBuilder
    {
        private IValueBasedFactory _atomic = new ValueBasedFactory();
        private IAggregateFactory _group = new AggregateFactory();
        private IFactFactory _fact = new FactFactory();

        #region Build up
        public IAggregateFactory Group
        {
            get { return _group; }
        }

        public IValueBasedFactory ValueBase
        {
            get { return _atomic; }
        }

        public IFactFactory Fact
        {
            get { return _fact; }
        }
        #endregion
    }

}
