/*
 * One-shot timer that calls back once a given moment arrives. Start stores the callback and arms
 * the timer for the remaining time, Renew re-arms it for a new moment, and Stop disables and
 * releases it.
 */
namespace EnterpriseFramework.Notification.Repository
{
    using EnterpriseFramework.Notification.Elements;
    using System.Timers;
    using System;

    /// <summary>
    /// Timer Implementation
    /// </summary>
    internal class LocalWatchTimer : ITimerManager
    {
        /// <summary>
        /// Preserve Timer
        /// </summary>
        private Timer _timer = new Timer();

        /// <summary>
        /// Preserve Callback
        /// </summary>
        private ITimeoutCallback _callback;

        public void Stop()
        {
            _timer.Enabled = false;
            _timer.Stop();
            _timer.Close();
        }

        public void Start(DateTime datetime, ITimeoutCallback callback)
        {
            this._callback = callback;
            // Milliseconds until the target, floored at 1 because the interval must be positive: a
            // target 2.5 s ahead gives 2500, and one already past gives 1.
            _timer.Interval = Math.Max(1, (datetime - DateTime.Now).TotalMilliseconds);
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            _timer.AutoReset = false;
            _timer.Enabled = true;
        }

        public void Renew(DateTime datetime)
        {
            // Enabled is set again because a timer with AutoReset false disables itself after
            // firing once.
            _timer.Interval = Math.Max(1, (datetime - DateTime.Now).TotalMilliseconds);
            _timer.Enabled = true;
        }

        public void Initialize(ResourceDescriptor rd, Subscription subscription) { }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _callback.TimerExpired();
        }
    }
}
