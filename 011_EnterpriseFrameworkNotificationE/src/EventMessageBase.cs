using System;
using System.ServiceModel;

namespace EnterpriseFramework.Notification.EventMessage
{
    /// <summary>
    /// Base class for messages,
    /// </summary>
    [MessageContract]
    public abstract class EventMessageBase : EnterpriseFramework.Notification.EventMessage.IEventTopic
    {
        /// <summary>
        /// Represents the topic of message
        /// during passing the message it will be put on header of sent message
        /// </summary>
        [MessageHeader]
        public String SubscriptionTopic
        {
            // The property name must stay equal to EventMessageValidator.TopicHeaderName, since
            // the existence check matches members by that exact name.
            get;
            set;
        }
    }
}
