/*
 * Evaluates a rule tree against Target. Groups combine their children's results through
 * BitwiseList, and leaf rules fetch the member value through ValueContext and run on it. And stops
 * at the first false and Or at the first true, so later children are neither visited nor logged.
 * Not and Startup read Rules[0] directly, so they rely on the consistency check having run first.
 */
using EnterpriseFramework.Validation.Rules;


namespace EnterpriseFramework.Validation.Engine
{
    /// <summary>
    /// do the execution of validation rules
    /// </summary>
    public class DefaultRuleExecutor : IValidationRuleVisitor
    {
        protected override bool Visit(AndOperation rule)
        {
            BitwiseList bitwisl = new BitwiseList();
            foreach (ValidationRule item in rule.Rules)
            {
                // Goes through the base dispatcher, so the child's result is also logged.
                bool result = Visit(item);
                bitwisl.AndAdd(result);
                // Short circuit: for children true, false, true the loop stops after the second
                // child, the result is false and the third child gets no log entry.
                if (!result)
                {
                    break;
                }
            }

            return bitwisl.BooleanResult;
        }

        protected override bool Visit(OrOperation rule)
        {
            BitwiseList bitwisl = new BitwiseList();
            foreach (ValidationRule item in rule.Rules)
            {
                bool result = Visit(item);
                bitwisl.OrAdd(result);
                if (result)
                {
                    break;
                }
            }

            return bitwisl.BooleanResult;
        }

        protected override bool Visit(XorOperation rule)
        {
            // No short circuit; the result is true when an odd number of children are true, so
            // true, true, true gives true.
            BitwiseList bitwisl = new BitwiseList();
            foreach (ValidationRule item in rule.Rules)
            {
                bool result = Visit(item);
                bitwisl.XorAdd(result);
            }

            return bitwisl.BooleanResult;
        }

        protected override bool Visit(NotOperation rule)
        {
            bool result = false;
            var item = rule.Rules[0];
            result = Visit(item);

            return !result;
        }

        protected override bool Visit(RangeRule rule)
        {
            object value = null;
            // A value that cannot be retrieved fails the range rule outright, with no negation
            // applied, unlike comparer and pattern rules.
            if (ValueContext.TryRetrieve(rule, Target, out value))
            {
                bool result = rule.Execute(value);
                return result;
            }
            else
                return false;
        }

        protected override bool Visit(ComparerRule rule)
        {
            bool result = false;
            object value = null;
            if (ValueContext.TryRetrieve(rule, Target, out value))
            {
                result = rule.Execute(value);
            }
			
			// Equivalent to result XOR Negated. A missing value leaves result false, so a negated
			// comparer passes when the value cannot be retrieved: Negated true, result false gives
			// true.
			return !(result == rule.Negated);
        }

        protected override bool Visit(PatternRule rule)
        {
            bool result = false;

            object value = null;
            if (ValueContext.TryRetrieve(rule, Target, out value))
            {
                // The pattern is matched against the value's string form.
                result = rule.Execute(value.ToString());
            }
            return !(result == rule.Negated);
        }

        protected override bool Visit(FalseRule rule)
        {
            return false;
        }

        protected override bool Visit(TrueRule rule)
        {
            return true;
        }

        protected override bool Visit(StartupRule rule)
        {
            bool result = false;
            // Startup passes its single child's result through unchanged.
            var item = rule.Rules[0];
            result = Visit(item);

            return result;
        }
    }
}
