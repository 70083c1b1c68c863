/*
 * Creates the value-checking leaf rules (pattern, comparer and range), each tagged with the model
 * reference. The parent overloads also attach the new rule under a group node through a private
 * AggregateFactory, which sets Parent and re-sorts the parent's children.
 */
using System;
using System.Collections.Generic;

namespace EnterpriseFramework.Validation.Rules
{
    internal class ValueBasedFactory : IValueBasedFactory
    {
        #region IValueBasedFactory 成員
        public ValidationRule Pattern(IRuleModelReference name, string pattern)
        {
            return new PatternRule() { Identifier = name, Pattern = pattern };
        }

        public ValidationRule Comparer(IRuleModelReference name, IComparable key)
        {
            return new ComparerRule(key) { Identifier = name };
        }

        public ValidationRule Range(IRuleModelReference name, Bound lower, Bound upper)
        {
            // Outside the assembly, bounds can be set only through the public RangeRule
            // constructor; here the internal properties are used. IsInRange reads both bounds, so
            // pass non-null ones.
            return new RangeRule() { Identifier = name, Lower = lower, Upper = upper };
        }
        #endregion

        #region IValueBasedFactory 成員

        public ValidationRule Pattern(IRuleModelReference name, IAggregatedRuleManager parent, string pattern)
        {
            ValidationRule rule = Pattern(name, pattern);
            _group.Group(parent, rule);
            return rule;
        }

        public ValidationRule Comparer(IRuleModelReference name, IAggregatedRuleManager parent, IComparable key)
        {
            ValidationRule rule = Comparer(name, key);
            _group.Group(parent, rule);
            return rule;
        }

        public ValidationRule Range(IRuleModelReference name, IAggregatedRuleManager parent, Bound lower, Bound upper)
        {
            ValidationRule rule = Range(name, lower, upper);
            _group.Group(parent, rule);
            return rule;
        }
        #endregion

        private IAggregate _group = new AggregateFactory();
    }

}
