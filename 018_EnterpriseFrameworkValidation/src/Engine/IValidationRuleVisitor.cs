/*
 * Base visitor that routes a rule object to the matching typed Visit overload and records a log
 * entry for each visited rule. The two public Visit methods call each other: a ValidationRule that
 * is also an IAggregatedRule goes to the group dispatcher, and group overrides call back for their
 * children. Subclasses supply the behavior for each rule kind. ValueContext and Target are shared
 * state that the caller sets before visiting.
 */
using System;
using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation.Engine
{
    using Rules = EnterpriseFramework.Validation.Rules;

    public abstract class IValidationRuleVisitor
    {
        /// <summary>
        /// One collection per visitor instance; every visit appends to it and nothing here clears
        /// it.
        /// </summary>
        RuleExecutionResultCollection _logCollection = new RuleExecutionResultCollection();
        protected abstract bool Visit(Rules.StartupRule rule);
        protected abstract bool Visit(Rules.AndOperation rule);
        protected abstract bool Visit(Rules.OrOperation rule);
        protected abstract bool Visit(Rules.XorOperation rule);
        protected abstract bool Visit(Rules.NotOperation rule);

        protected abstract bool Visit(Rules.RangeRule rule);
        protected abstract bool Visit(Rules.ComparerRule rule);
        protected abstract bool Visit(Rules.PatternRule rule);

        protected abstract bool Visit(Rules.FalseRule rule);
        protected abstract bool Visit(Rules.TrueRule rule);

        public Rules.ValueAccessContext ValueContext { get; set; }
        public object Target { get; set; }

        public IRuleExecutionResultCollection Logs
        {
            get { return _logCollection; }
        }

        /// <summary>
        /// Each entry stores only the rule's Identifier and its result, not the rule object.
        /// </summary>
        protected void LogExecutionResult(Rules.ValidationRule rule, bool result)
        {
            RuleExecutionResult log = new RuleExecutionResult();
            log.Identifier = rule.Identifier;
            log.Result = result;
            _logCollection.Add(log);

        }

        public bool Visit(Rules.IAggregatedRule rule)
        {
            bool flag = false;

            if (rule is Rules.StartupRule)
                flag = Visit((Rules.StartupRule)rule);
            else if (rule is Rules.AndOperation)
                flag = Visit((Rules.AndOperation)rule);
            else if (rule is Rules.OrOperation)
                flag = Visit((Rules.OrOperation)rule);
            else if (rule is Rules.XorOperation)
                flag = Visit((Rules.XorOperation)rule);
            else if (rule is Rules.NotOperation)
                flag = Visit((Rules.NotOperation)rule);
            else if (rule is Rules.ValidationRule)
                flag = Visit((Rules.ValidationRule)rule);
            else OnGroupNotFoundVisit(rule);

            // Each group is logged here, after its children were logged during its Visit, so its
            // entry follows theirs. The cast throws InvalidCastException for a group that is not a
            // ValidationRule.
            LogExecutionResult((Rules.ValidationRule)rule, flag);

            return flag;

        }

        protected virtual bool OnGroupNotFoundVisit(Rules.IAggregatedRule rule)
        {
            throw new Exception("Invalid type of group");
        }

        protected virtual bool OnRuleBaseNotFoundVisit(Rules.ValidationRule rule)
        {
            throw new Exception("Invalid type of rule");
        }


        /// <summary>
        /// Dispatches single rules; aggregated rules are tested first so that groups go to the
        /// group dispatcher.
        /// </summary>
        public bool Visit(Rules.ValidationRule rule)
        {
            bool flag = false;
            if (rule is Rules.IAggregatedRule)
                flag = Visit((Rules.IAggregatedRule)rule);
            else if (rule is Rules.RangeRule)
                flag = Visit((Rules.RangeRule)rule);
            else if (rule is Rules.ComparerRule)
                flag = Visit((Rules.ComparerRule)rule);
            else if (rule is Rules.PatternRule)
                flag = Visit((Rules.PatternRule)rule);
            else if (rule is Rules.FalseRule)
                flag = Visit((Rules.FalseRule)rule);
            else if (rule is Rules.TrueRule)
                flag = Visit((Rules.TrueRule)rule);
            else OnRuleBaseNotFoundVisit(rule);

            // Groups were already logged by the group dispatcher; without this check they would
            // appear twice. An And with two leaves yields three entries: the two leaves, then the
            // And.
            if (!(rule is Rules.IAggregatedRule))
                LogExecutionResult(rule, flag);

            return flag;
        }
    }
}
