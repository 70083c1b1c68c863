/*
 * Fact rule whose FactResult is false from construction.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public class FalseRule : FactRule
    {
        public FalseRule()
        {
            FactResult = false;
        }
    }
}
