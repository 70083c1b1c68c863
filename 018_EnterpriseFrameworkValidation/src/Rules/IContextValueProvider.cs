/*
 * Fills a ValueReadContext with a value when asked.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public interface IContextValueProvider
    {
        void RetrieveValue(ValueReadContext context);
    }
}
