/*
 * Creates constant rules, with or without a parent group; the executor returns true or false for
 * them without reading any value.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public interface IFactFactory
    {
        ValidationRule True(IRuleModelReference name);
        ValidationRule True(IRuleModelReference name, IAggregatedRuleManager parent);

        ValidationRule False(IRuleModelReference name);
        ValidationRule False(IRuleModelReference name, IAggregatedRuleManager parent);
    }
}
