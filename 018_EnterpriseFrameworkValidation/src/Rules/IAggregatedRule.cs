/*
 * Any rule that holds child rules; the visitors read them through Rules.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public interface IAggregatedRule
    {
        ValidationRule[] Rules { get; }
    }
}
