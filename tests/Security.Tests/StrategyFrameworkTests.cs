using EnterpriseFramework.Notification.Repository;
using EnterpriseFramework.StrategyFramework;
using Xunit;

namespace Security.Tests
{
    public class StrategyFrameworkTests
    {
        const string Namespace = "EnterpriseFramework.Notification.Repository";

        /// <summary>
        /// Mono lets tests run while another thread is in the module initializer (MonoConfiguration),
        /// whose System.Web touch briefly swaps the configuration; this waits until it is done.
        /// </summary>
        public StrategyFrameworkTests()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(StrategyFrameworkTests).Module.ModuleHandle);
        }

        class TimerStrategy : BaseSingleConfigurableStrategy<ITimerManager>
        {
            public TimerStrategy(string section) : base(true, new StrategyContext(Namespace, section)) { }

            public override void CreateStrategy() { LoadStrategyByAttribute("type"); }
        }

        [Fact]
        public void LoadsTheStrategyNamedInConfig()
        {
            var manager = new DynamicStrategyManager(true, new StrategyContext(Namespace, "timerWatchdog"));
            var creator = TypeStrategyCreator<ITimerManager>.Create(manager, "type");
            creator.CreateObjectHandler();
            Assert.Equal(Namespace + ".LocalWatchTimer", creator.Strategy.GetType().FullName);
        }

        [Fact]
        public void DisabledUnknownOrMissingStrategiesLoadNothing()
        {
            var disabled = new TimerStrategy("strategyDisabled");
            disabled.CreateStrategy();
            Assert.Null(disabled.LoadedStrategy);

            var unknown = new TimerStrategy("strategyUnknown");
            Assert.Contains("NoSuchTimer", Assert.Throws<StrategyException>(() => unknown.CreateStrategy()).Message);
            Assert.Null(unknown.LoadedStrategy);
            Assert.True(unknown.ExceptionContext.HasException);

            Assert.Throws<StrategyException>(() => new TimerStrategy("noSuchSection"));
        }
    }
}
