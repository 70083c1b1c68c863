/*
 * Abstract base of the And, Or, Xor and Not group nodes; it adds nothing to AggregatedRule.
 */
using EnterpriseFramework.Validation.Engine;

namespace EnterpriseFramework.Validation.Rules
{
    public abstract class BinaryGroupRule : AggregatedRule
    {
        public BinaryGroupRule()
            :base()
        { }
    }
}
