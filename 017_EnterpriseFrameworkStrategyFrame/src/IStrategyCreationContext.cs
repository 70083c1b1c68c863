/*
 * Gives access to the configured attribute chosen by Load: its Name and Value.
 */
namespace EnterpriseFramework.StrategyFramework
{
    public interface IStrategyCreationContext
    {
        string Load(string attributeName);
        string Name { get; }
        string Value { get; }
    }
}
