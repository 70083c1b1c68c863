/*
 * Holds a renew expiry as either a duration or a fixed date, rejects a zero duration, and sets the
 * matching Expires element on a RenewRequest.
 */
using System;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder.Renew.Parts
{
    internal class ExpiresRenewPart : IRenewRequestPart
    {
        private TimeSpan? _timeSpan = null;
        private DateTime? _date = null;
        private bool _isTimeout;

        public ExpiresRenewPart(TimeSpan time)
        {
            _timeSpan = time;
            _isTimeout = true;
        }

        public ExpiresRenewPart(DateTime time)
        {
            _date = time;
            _isTimeout = false;
        }

        public void Validate()
        {
            if (_isTimeout && _timeSpan == TimeSpan.Zero)
                throw new BuildPartException("Expre duration can not be Zero");
        }

        public void Build(RenewRequest request)
        {
            // _isTimeout records which constructor ran, so .Value is read only from the nullable
            // that constructor filled.
            request.Expires = (_isTimeout) ? new Expires(_timeSpan.Value) : new Expires(_date.Value);
        }
    }
}
