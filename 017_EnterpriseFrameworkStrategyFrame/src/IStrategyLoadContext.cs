/*
 * Exposes the section's StrategyContext, and whether an enabled flag is required and whether it is
 * set.
 */
namespace EnterpriseFramework.StrategyFramework
{
    public interface IStrategyLoadContext
    {
        StrategyContext StrategyContext { get; }
        bool EnabledRequired { get; }
        bool Enabled { get; }
    }
}
