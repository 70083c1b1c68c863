/*
 * Walks a rule tree before execution and throws RuleConsistencyException when a group has the
 * wrong number of operands or a range rule's value type does not implement IComparable. Each
 * override returns true, so a broken rule surfaces as an exception rather than a false result.
 * Recursion runs through the base dispatcher, so the base class also logs every checked rule into
 * this visitor's own log collection.
 */
using System;
using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation.Engine
{
    /// <summary>
    /// validasyon kurallarını inceler. tutarsızlıkları tespit eder.
    /// </summary>
    public class DefaultRuleConsistencyCheck
         : IValidationRuleVisitor
    {
        /// <summary>
        /// Calls the base Visit(ValidationRule) for each child, which dispatches back to the
        /// overrides here, so one call checks the whole subtree.
        /// </summary>
        private void IterateAllRules(IAggregatedRule container)
        {
            foreach (ValidationRule rule in container.Rules)
                base.Visit(rule);
        }

        protected override bool Visit(AndOperation rule)
        {
            // And, Or and Xor need at least two children; an And with one child throws before that
            // child is checked.
            if (rule.Rules.Length < 2) throw new RuleConsistencyException(rule, "And rule contains at least two operand");
            IterateAllRules(rule);

            return true;
        }

        protected override bool Visit(OrOperation rule)
        {
            if (rule.Rules.Length < 2) throw new RuleConsistencyException(rule, "Or rule contains at least two operand");
            IterateAllRules(rule);

            return true;
        }

        protected override bool Visit(XorOperation rule)
        {
            if (rule.Rules.Length < 2) throw new RuleConsistencyException(rule, "Xor rule contains at least two operand");
            IterateAllRules(rule);

            return true;
        }

        protected override bool Visit(NotOperation rule)
        {
            // Not needs exactly one child; zero or two both throw.
            if (rule.Rules.Length != 1) throw new RuleConsistencyException(rule, "Not rule can be applied on one rule");
            IterateAllRules(rule);

            return true;
        }

        protected override bool Visit(RangeRule rule)
        {
            // Reads ValueContext, which ExecutionEngine sets before visiting; the check depends
            // only on the shared value type, not on the rule's bounds.
            if (!typeof(IComparable).IsAssignableFrom(ValueContext.ValueType))
                throw new RuleConsistencyException(rule, "Range comparer needs to have the target object implemented IComparable");

            return true;
        }

        /// <summary>
        /// Comparer, pattern, true and false rules have no structural condition here and always
        /// pass.
        /// </summary>
        protected override bool Visit(ComparerRule rule)
        {
            return true;
        }

        protected override bool Visit(PatternRule rule)
        {
            return true;
        }

        protected override bool Visit(FalseRule rule)
        {
            return true;
        }

        protected override bool Visit(TrueRule rule)
        {
            return true;
        }

        protected override bool Visit(StartupRule rule)
        {
            // The startup root must wrap exactly one rule, which lets the executor read Rules[0]
            // without checking the length.
            if (rule.Rules.Length != 1) throw new RuleConsistencyException(rule, "Startup rule can contains one rule");

            IterateAllRules(rule);

            return true;
        }
    }
}
