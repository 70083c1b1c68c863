/*
 * Holds a subscription expiry as either a duration or a fixed date and sets the matching Expires
 * element on a SubscribeRequest. Validate rejects zero, minimum and maximum durations, and any
 * expiry lying more than Int32.MaxValue milliseconds after the current time.
 */
using System;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder.Subscription.Parts
{
    internal class ExpiresSubscriptionPart : ISubscribeRequestPart
    {
        private TimeSpan? _timeSpan = null;
        private DateTime? _date = null;
        private bool _isTimeout;

        public ExpiresSubscriptionPart(TimeSpan time)
        {
            _timeSpan = time;
            _isTimeout = true;
        }

        public ExpiresSubscriptionPart(DateTime time)
        {
            _date = time;
            _isTimeout = false;
        }

        public void Validate()
        {
            DateTime expireDate;

            if (_isTimeout && _timeSpan == TimeSpan.Zero)
                throw new BuildPartException("Expire duration can not be Zero");

            if (_isTimeout && _timeSpan == TimeSpan.MinValue)
                throw new BuildPartException("Expire duration can not be MinValue");

            if (_isTimeout && _timeSpan == TimeSpan.MaxValue)
                throw new BuildPartException("Expire duration can not be MaxValue");

            // A duration is anchored to the current local time only to measure it here; Build
            // still passes the raw duration.
            expireDate = (_isTimeout) ? DateTime.Now.Add(_timeSpan.Value) : _date.Value;

            Expires expire = new Expires(expireDate);

            TimeSpan ts = expire.Value.ToLocalTime() - DateTime.Now;

            double tm = ts.TotalMilliseconds;

            // Int32.MaxValue milliseconds is about 24.8 days, so a 30-day duration fails here
            // while a 20-day duration passes.
            if (tm > (double)Int32.MaxValue)
                throw new BuildPartException("Expire time is too big.");
        }

        public void Build(SubscribeRequest request)
        {
            request.Expires = (_isTimeout) ? new Expires(_timeSpan.Value) : new Expires(_date.Value);
        }
    }
}
