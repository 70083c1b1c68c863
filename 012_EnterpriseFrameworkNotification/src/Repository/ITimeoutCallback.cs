/*
 * ResourceDescriptorWatcher implements this callback. The repository also calls TimerExpired
 * directly to end a subscription that is being replaced.
 */
namespace EnterpriseFramework.Notification.Repository
{
    #region ITimeoutCallback
    public interface ITimeoutCallback
    {
        void TimerExpired();
    }
    #endregion
}
