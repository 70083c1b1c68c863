namespace EnterpriseFramework.Notification
{
    using EnterpriseFramework.Log;
    using EnterpriseFramework.Notification.DeliveryEngines;
    using EnterpriseFramework.Notification.Elements;
    using EnterpriseFramework.Notification.FilterEvaluators;
    using EnterpriseFramework.Notification.Repository;
    using System;
    using System.Globalization;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Xml;

    /// <summary>
    /// Delivers notifications and SubscriptionEnd messages. It uses the repository and properties
    /// of the context it was built from.
    /// </summary>
    public class MessageSender : InternalSharedContext
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Context holding the shared properties</param>
        public MessageSender(InternalSharedContext context) : base(context) { }

        /// <summary>
        /// Find Resource Descriptor
        /// </summary>
        /// <param name="id">Identifier of the subscription</param>
        /// <returns>The resource descriptor of the watcher</returns>
        private ResourceDescriptor LookupResourceDescriptor(UniqueId id)
        {
            ///-------------------------------------------------------------------
            /// Read from Watchers Repository
            /// ------------------------------------------------------------------
            Repository.Context.AcquireWriterLock(TimeSpan.FromSeconds(10));
            // The writer lock is taken before the try, so finally releases only a lock that is
            // held. If the lock is not granted within 10 seconds, the acquire throws and no
            // release is attempted.
            try
            {
                ResourceDescriptorWatcher watcher = Repository.Context.Watchers.Find(id);
                if (watcher == null)
                {
                    // An id with no watcher is a sender fault with the WS-Eventing InvalidMessage
                    // code, not a null result.
                    throw new FaultException(
                       string.Format("The identifier '{0}' doesn't exist in the storage.", id),
                       FaultCode.CreateSenderFaultCode("InvalidMessage", "http://schemas.xmlsoap.org/ws/2004/08/eventing")
                    );
                }
                else { return watcher.ResourceDescriptor; }
            }
            finally { Repository.Context.ReleaseWriterLock(); }
        }

        /// <summary>
        /// Fire Sending Message Operation
        /// </summary>
        internal void Fire(FireDataTransferObject fire)
        {
            DeliveryEngineContext context = new DeliveryEngineContext();
            try
            {
                // Select chooses the delivery engine for this subscription and must run before
                // Deliver uses it.
                context.Select(fire.Subscription, Repository);
                context.Deliver(fire, Repository);
            }
            catch (Exception ex)
            {
                //-- Fault-Handling
                try
                {
                    //-- Delete Subscription
                    UniqueId subscriptionId = fire.Subscription.Manager.Identifier.Value;
                    // On any delivery failure the subscription is removed and its EndTo is sent a
                    // DeliveryFailure end carrying the exception text. Errors in this cleanup are
                    // only logged. The original exception is rethrown only when the delivery
                    // context asks for it.
                    ResourceDescriptor description = LookupResourceDescriptor(subscriptionId);
                    Repository.RepositoryAccess.Delete(description);

                    //-- Cancel Sunscription
                    SubscriptionEnd subscriptionEnd = new SubscriptionEnd(fire.Subscription.Manager, SubscriptionEndCode.DeliveryFailure, ex.Message, CultureInfo.CurrentCulture);
                    CancelDataTransferObject cancel = new CancelDataTransferObject(fire.Subscription.EndTo, subscriptionEnd, fire.Properties);

                    //-- Notify EndTo
                    Cancel(cancel);
                }
                catch (Exception innerEx) { ExceptionLogger.Log(innerEx); }

                //-- May throw Exception
                if (context.ThrowException) throw;
            }
        }

        /// <summary>
        /// Cancel Operation for Sending Notification Messages
        /// </summary>
        /// <param name="cancel">Data of the subscription end to send</param>
        public void Cancel(CancelDataTransferObject cancel)
        {
            // Cancel never throws: any failure, including an unreachable or missing EndTo, is
            // logged and swallowed, so one bad subscriber does not stop the caller.
            try
            {
                EndpointAddress to = cancel.EndTo;
                string scheme = to.Uri.Scheme;

                // The URI scheme is used as the endpoint configuration name, so configuration
                // needs a client endpoint named after it, e.g. "http". The address is rebuilt from
                // the URI alone so that the channel adds no reference parameters;
                // AddReferenceParameters puts them on the message instead.
                using (ChannelFactory<IUniversalOneWay> factory = new ChannelFactory<IUniversalOneWay>(scheme, new EndpointAddress(to.Uri)))
                {
                    IUniversalOneWay channel = null;

                    //-- Notify Backoffice
                    try
                    {
                        Message message = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "http://schemas.xmlsoap.org/ws/2004/08/eventing/SubscriptionEnd", cancel.SubscriptionEnd);
                        AddReferenceParameters(message, to);
                        // The channel is created only after the message is built, and finally
                        // closes it only if it was created.
                        channel = factory.CreateChannel();
                        channel.Write(message);
                    }
                    finally { if (channel != null) ((ICommunicationObject)channel).Close(); }
                }
            }
            catch (Exception ex) { ExceptionLogger.Log(ex); }
        }

        /// <summary>
        /// Adds each reference parameter of the subscriber's address as a header of the message sent
        /// to it, with its text as the address was read. Mono's channels add none (and Mono has no
        /// AddressHeader.ToMessageHeader), so the senders open their channels on the address without
        /// them, which keeps .NET's channels from adding them a second time.
        /// </summary>
        internal static void AddReferenceParameters(Message message, EndpointAddress to)
        {
            // An address without reference parameters adds no headers.
            foreach (AddressHeader header in to.Headers)
                message.Headers.Add(MessageHeader.CreateHeader(header.Name, header.Namespace, Identifier.TextOf(header)));
        }
    }
}
