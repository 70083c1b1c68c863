/*
 * Pairs one matched subscription with its own copy of the event message for MessageSender.Fire.
 * Fire hands both to the delivery engine; if delivery throws, it deletes the subscription and
 * sends a DeliveryFailure end notice.
 */
namespace EnterpriseFramework.Notification
{
    using EnterpriseFramework.Notification.Elements;
    using System;
    using System.Collections.Specialized;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    [Serializable]
    public class FireDataTransferObject
    {
        public HybridDictionary Properties { get; set; }

        public Message Message { get; set; }

        public Subscription Subscription { get; set; }

        public FireDataTransferObject(Subscription subscription, Message message, HybridDictionary properties)
        {
            this.Properties = properties;
            this.Subscription = subscription;
            this.Message = message;
        }
    }
}
