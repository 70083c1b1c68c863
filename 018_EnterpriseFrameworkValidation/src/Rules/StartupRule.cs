/*
 * Root group node; AggregateFactory.Startup creates it without a parent.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public class StartupRule : AggregatedRule
    {
        public StartupRule()
            :base()
        { }

    }
}
