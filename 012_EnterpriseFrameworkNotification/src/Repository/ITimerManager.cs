/*
 * One expiry timer per subscription. Start takes an absolute expiry time and a callback, Renew
 * takes a new time, and the watcher calls Stop before each Renew.
 */
using System;

namespace EnterpriseFramework.Notification.Repository
{
    #region ITimerManager
    public interface ITimerManager
    {
        void Initialize(ResourceDescriptor rd, Elements.Subscription subscription);
        void Stop();
        void Start(DateTime datetime, ITimeoutCallback callback);
        void Renew(DateTime datetime);
    }
    #endregion
}
