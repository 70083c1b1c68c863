/*
 * Fact rule whose FactResult is true from construction.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public class TrueRule : FactRule 
    {
        public TrueRule()
            :base()
        {
            FactResult = true;
        }
        
    }
}
