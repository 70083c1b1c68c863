/*
 * Copies a topic string onto a subscribe request's subscription topic. Validation rejects a null,
 * empty or whitespace-only topic.
 */
using System;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder.Subscription.Parts
{
    internal class TopicSubscriptionPart : ISubscribeRequestPart
    {
        private string _topic;

        public TopicSubscriptionPart(string topic)
        {
            this._topic = topic;
        }

        public void Validate()
        {
            // Trim makes a whitespace-only topic count as empty.
            if (_topic == null || _topic.Trim().Length == 0)
                throw new BuildPartException("Topic can not be null or empty.");
        }

        public void Build(SubscribeRequest request)
        {
            request.SubscriptionTopic = _topic;
        }
    }
}
