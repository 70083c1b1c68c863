/*
 * Raised for a structurally invalid rule and carries that rule in Rule; ExecutionEngine passes
 * null when the root is not a ValidationRule.
 */
using System;
using System.Security;
using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation.Engine
{
    [Serializable()]
    public class RuleConsistencyException : Exception
    {
        public ValidationRule Rule { get; private set; }
        public RuleConsistencyException(ValidationRule rule, string message)
            : base(message)
        {
            Rule = rule;
        }
    }
}
