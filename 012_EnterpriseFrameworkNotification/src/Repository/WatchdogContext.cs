/*
 * Builds the ITimerManager used for expiration handling. Create has the strategy framework build
 * it from the 'type' attribute of a 'timerWatchdog' configuration element, and Timer stays null
 * until Create has run.
 */
namespace EnterpriseFramework.Notification.Repository
{
    using EnterpriseFramework.StrategyFramework;

    /// <summary>
    /// Provide Functionality to handle expiration over ResourceDescriptor
    /// at the second step
    /// </summary>
    internal class WatchdogContext
    {
        private const string ElementName = "timerWatchdog";

        private const string AttributeName = "type";

        private const string DefaultNamespace = "EnterpriseFramework.Notification.Repository";

        private ITimerManager _timer;

        public void Create()
        {
            DynamicStrategyManager configuration = new DynamicStrategyManager(true, new StrategyContext(DefaultNamespace, ElementName));
            TypeStrategyCreator<ITimerManager> factory = TypeStrategyCreator<ITimerManager>.Create(configuration, WatchdogContext.AttributeName);
            // Strategy is read only after CreateObjectHandler has built the object.
            factory.CreateObjectHandler();
            _timer = factory.Strategy;
        }

        public ITimerManager Timer
        {
            get { return _timer; }
        }
    }
}
