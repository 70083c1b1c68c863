/*
 * Carries a subscription-end notice. MessageSender.Cancel opens a channel to EndTo's URI and sends
 * SubscriptionEnd as the body, with EndTo's reference parameters as headers. It logs failures
 * instead of throwing them.
 */
namespace EnterpriseFramework.Notification
{
    using EnterpriseFramework.Notification.Elements;
    using System;
    using System.Collections.Specialized;
    using System.ServiceModel;

    [Serializable]
    public class CancelDataTransferObject
    {
        public HybridDictionary Properties { get; set; }

        public SubscriptionEnd SubscriptionEnd { get; set; }

        public EndpointAddress EndTo { get; set; }

        public CancelDataTransferObject(EndpointAddress endTo, SubscriptionEnd subscriptionEnd, HybridDictionary properties)
        {
            this.Properties = properties;
            this.EndTo = endTo;
            this.SubscriptionEnd = subscriptionEnd;
        }
    }
}
