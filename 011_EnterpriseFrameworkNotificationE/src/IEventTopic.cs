/*
 * Exposes a message's subscription topic string as a read-only contract.
 */
using System;

namespace EnterpriseFramework.Notification.EventMessage
{
    public interface IEventTopic
    {
        String SubscriptionTopic { get; }
    }
}
