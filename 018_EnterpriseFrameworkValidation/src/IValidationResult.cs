/*
 * Pairs an overall validation result with the rule execution logs behind it.
 */
using EnterpriseFramework.Validation.Engine;

namespace EnterpriseFramework.Validation
{
    public interface IValidationResult
    {
        IRuleExecutionResultCollection Logs { get; }
        bool Result { get; }
    }
}
