/*
 * Turns a notify-to address string into an endpoint address on the subscribe request's delivery
 * settings. Validate rejects null, empty or whitespace-only text and parses the rest into a Uri,
 * wrapping any parse failure in a BuildPartException. Build reads the Uri that Validate stored, so
 * Validate must run first.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder.Subscription.Parts
{
    internal class EventSinkNotifyToSubscriptionPart : ISubscribeRequestPart
    {
        private string _notify;
        private Uri _uri;

        public EventSinkNotifyToSubscriptionPart(string notify)
        {
            this._notify = notify;
        }

        public void Validate()
        {
            if (_notify == null || _notify.Trim().Length == 0)
                throw new BuildPartException("NotifyTo can not be null or empty.");

            try
            {
                _uri = new Uri(_notify);
            }
            catch (Exception ex)
            {
                throw new BuildPartException("Could not create uri for NotifyTo.", ex);
            }
        }

        public void Build(SubscribeRequest request)
        {
            EndpointAddress notifyTo = new EndpointAddress(_uri);

            request.Delivery.NotifyTo = notifyTo;
        }
    }
}
