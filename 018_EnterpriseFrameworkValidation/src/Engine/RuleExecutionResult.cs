/*
 * One log entry: the identifier of a visited rule and its boolean result.
 */
using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation.Engine
{
    public class RuleExecutionResult
    {
        public bool Result { get; internal set; }
        public IRuleModelReference Identifier { get; set; }
    }
}
