namespace EnterpriseFramework.Notification
{
    using System;
    using System.ServiceModel;
    using EnterpriseFramework.Notification.Elements;
    using EnterpriseFramework.Notification.Repository;
    using EnterpriseFramework.Notification.StrategyFramework;
    using System.ServiceModel.Channels;
    using System.Xml.Linq;

    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    internal class SubscriptionManagerService : ApplicableStrategy<SubscriptionRepositoryManager>,
        ///--------------------------------------------------------------------------------------      
        /// Colaboration between Subscriber <--> SubscriptionManager
        /// -------------------------------------------------------------------------------------
            ISubscriptionManager
    {
        private ISubscriptionManager _mng;

        /// <summary>
        /// The base constructor has already set Strategy and Properties from the host's behavior by
        /// the time this runs.
        /// </summary>
        public SubscriptionManagerService()
        {
            _mng = new SubscriptionManagerOperationProcessor(Strategy, this.Properties);
        }

        #region ------ ISubscriptionManager ------
        /// <summary>
        /// Process a Subscribe Operation
        /// </summary>
        public SubscribeResponse Subscribe(SubscribeRequest request)
        {
            // A topic in the body wins; the header is read only when the body has none.
            request.SubscriptionTopic = request.SubscriptionTopic ?? IncomingHeader("SubscriptionTopic", "http://EnterpriseFramework/schemas/ws/2004/08/notification");
            return _mng.Subscribe(request);
        }

        /// <summary>
        /// Process a GetStatus Operation
        /// </summary>
        public StatusResponse GetStatus(StatusRequest request)
        {
            // An Identifier header, when present, replaces the value the formatter read; without
            // the header, the read value is kept.
            request.Identifier = IncomingIdentifier(request.Identifier);
            return _mng.GetStatus(request);
        }

        /// <summary>
        /// Process Renew Operation
        /// </summary>
        public RenewResponse Renew(RenewRequest request)
        {
            request.Identifier = IncomingIdentifier(request.Identifier);
            return _mng.Renew(request);
        }

        /// <summary>
        /// Process Unsubscribe Operation
        /// </summary>
        public UnsubscribeResponse Unsubscribe(UnsubscribeRequest request)
        {
            request.Identifier = IncomingIdentifier(request.Identifier);
            return _mng.Unsubscribe(request);
        }
        #endregion

        /// <summary>
        /// Text of a header of the incoming message, or null without it. Mono's XmlSerializer
        /// formatter writes the requests' message headers but does not read them back, so the
        /// operations take them from the message; on .NET this is the value already read.
        /// </summary>
        private static string IncomingHeader(string name, string ns)
        {
            MessageHeaders headers = OperationContext.Current.IncomingMessageHeaders;
            int index = headers.FindHeader(name, ns);
            // A missing header gives null. Otherwise XNode.ReadFrom reads the header element at
            // the reader and Value is its concatenated text, e.g.
            // <SubscriptionTopic>news</SubscriptionTopic> gives "news".
            return (index < 0) ? null : ((XElement)XNode.ReadFrom(headers.GetReaderAtHeader(index))).Value;
        }

        private static Identifier IncomingIdentifier(Identifier read)
        {
            string id = IncomingHeader("Identifier", Namespaces.WSEventing);
            // Only a header that is present replaces the identifier passed in.
            return (id == null) ? read : new Identifier(id);
        }
    }
}
