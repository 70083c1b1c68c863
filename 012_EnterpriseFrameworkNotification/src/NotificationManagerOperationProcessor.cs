namespace EnterpriseFramework.Notification
{
    using EnterpriseFramework.Notification.Elements;
    using EnterpriseFramework.Notification.FilterEvaluators;
    using EnterpriseFramework.Notification.Repository;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Transactions;

    /// <summary>
    /// Service Operation Provider
    /// </summary>
    internal class NotificationManagerOperationProcessor : InternalSharedContext, INotificationManager, INotificationCancelOperation, INotificationFireOperation
            
    {
        /// <summary>
        /// Message Sender
        /// </summary>
        private MessageSender _sender;

        /// <summary>
        /// Construction of the Service Class
        /// </summary>
        /// <param name="repository">Service Repository</param>
        /// <param name="property">Shared Properties</param>
        public NotificationManagerOperationProcessor(SubscriptionRepositoryManager repository, HybridDictionary property)
            : base(repository, property)
        {
            // The sender shares this processor's repository and properties.
            _sender = new MessageSender(this);
        }
        
        #region ------ Methods ------

        /// <summary>
        /// Notification Manager Command to Send Message
        /// </summary>
        /// <param name="message">Message to deliver</param>
        public void FireSubscription(Message message)
        {
            ///------------------------------------------------------------------------
            /// Collect All Subscription based on the topic of the message
            /// ========================================================================
            /// NOTE : that this point is where exist a performance issue because
            ///        it could be collecting a thousands of subscription based
            ///        in one topic assigned.
            /// ------------------------------------------------------------------------
            string topic = GetTopic(message);

            //-- Start Transaction
            using(TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                // The lookup and every delivery for the topic run inside one ambient transaction.
                IList<Subscription> subscriptions = Repository.RepositoryAccess.ListByTopic(topic);
                // When the topic has no subscribers, the message body is never read.
                if (subscriptions.Count == 0) return;

                // A Message can be read only once, so it is buffered up to 16777215 bytes (2^24 -
                // 1). The buffer then gives each filter check and each delivery its own copy.
                using (MessageBuffer buffer = message.CreateBufferedCopy(16777215))
                {
                    FilterExecutionContext context = new FilterExecutionContext();
                    // Subscriptions are fired one after another. If Fire rethrows a delivery
                    // failure, the remaining subscriptions are not reached.
                    foreach (Subscription subscription in subscriptions)
                    {
                        //-- Select to apply the corresponding filter
                        context.Select(subscription.Filter.Dialect);

                        //-- Filter proccessing
                        if (!context.Match(buffer, subscription.Filter))
                        {
                            ///-------------------------------------------------------------
                            /// BEST PRACTICE: If the message doesn't match then continue
                            /// to the next available subscription
                            /// -------------------------------------------------------------
                            continue;
                        }

                        //-- Fire Message
                        FireDataTransferObject fire = new FireDataTransferObject(subscription, buffer.CreateMessage(), Properties);
                        _sender.Fire(fire);
                    }
                }
            }
        }

        /// <summary>
        /// Get the Topic from WCF Message
        /// </summary>
        /// <param name="message">Message holding the topic header</param>
        /// <returns>The topic of the message</returns>
        private string GetTopic(Message message)
        {
            foreach (MessageHeaderInfo info in message.Headers)
            {
                // Only the header name is compared, case-insensitively and in any namespace; the
                // first match wins.
                if (string.Compare(info.Name, "SubscriptionTopic", true, CultureInfo.InvariantCulture) == 0)
                {
                    return message.Headers.GetHeader<string>(info.Name, info.Namespace);
                }
            }

            // A message without a topic header is rejected before any transaction or repository
            // access.
            throw new FaultException("Could not find the topic in header of message.");
        }

        /// <summary>
        /// Notification Manager Cancel Command Subscription
        /// </summary>
        /// <param name="code">A Uri that represent the code of the called</param>
        /// <param name="topic">Identify subscription from topic</param>
        /// <param name="reason">A reason for called to cancel subscription</param>
        /// <param name="cultureName">Culture of the reason</param>
        public void CancelSubscription(Uri code, string topic, string reason, string cultureName)
        {
            //-- Validate
            if (topic == null || topic.Length == 0) throw new FaultException("Topic can not be null or empty.");

            //-- Start Transaction
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                ///------------------------------------------------------------------------
                /// Collect All Subscription based on the topic of the message
                /// ------------------------------------------------------------------------
                IList<Subscription> subscriptions = Repository.RepositoryAccess.Cancel(topic);
                // The repository's Cancel returns the subscriptions it cancelled. Those without an
                // EndTo are dropped without any notice.
                foreach (Subscription subscription in subscriptions)
                {
                    //-- Cancel Subscription
                    if (subscription.EndTo == null) { continue; }
                    else CancelSubscription(code, reason, cultureName, subscription);
                }
            }
        }

        /// <summary>
        /// Make the Fire action to cancel the current subscription
        /// </summary>
        /// <param name="code">A Uri that represent the code of the called</param>
        /// <param name="reason">A reason for called to cancel subscription</param>
        /// <param name="cultureName">Culture of the reason</param>
        /// <param name="subscription">Subscription to cancel</param>
        internal void CancelSubscription(Uri code, string reason, string cultureName, Subscription subscription)
        {
            // A null or empty culture name falls back to the current culture; an unknown name
            // throws from the CultureInfo constructor. An unmapped code throws before anything is
            // sent.
            SubscriptionEnd subscriptionEnd = new SubscriptionEnd(subscription.Manager, ToSubscriptionEndCode(code), reason,
                (string.IsNullOrEmpty(cultureName) ? (CultureInfo.CurrentCulture) : (new CultureInfo(cultureName))));

            CancelDataTransferObject cancel = new CancelDataTransferObject(subscription.EndTo, subscriptionEnd, Properties);
            _sender.Cancel(cancel);
        }

        /// <summary>
        /// Map SubscriptionEndCode <--> Enumeration
        /// </summary>
        /// <param name="uricode">Uri of the code</param>
        /// <returns>The matching SubscriptionEndCode</returns>
        private SubscriptionEndCode ToSubscriptionEndCode(Uri uricode)
        {
            // The whole URI is compared, ignoring case, with the four WS-Eventing end codes.
            // Expiration maps to TimeoutExpiration.
            if (string.Compare(uricode.AbsoluteUri, "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryFailure", true) == 0) return SubscriptionEndCode.DeliveryFailure;
            else if (string.Compare(uricode.AbsoluteUri, "http://schemas.xmlsoap.org/ws/2004/08/eventing/SourceCanceling", true) == 0) return SubscriptionEndCode.SourceCanceling;
            else if (string.Compare(uricode.AbsoluteUri, "http://schemas.xmlsoap.org/ws/2004/08/eventing/SourceShuttingDown", true) == 0) return SubscriptionEndCode.SourceShuttingDown;
            else if (string.Compare(uricode.AbsoluteUri, "http://schemas.xmlsoap.org/ws/2004/08/eventing/Expiration", true) == 0) return SubscriptionEndCode.TimeoutExpiration;
            else throw new FaultException("Invalid code request for cancelation");
        }
        #endregion        

    }
}
