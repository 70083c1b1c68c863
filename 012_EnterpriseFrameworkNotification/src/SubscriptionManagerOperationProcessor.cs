/*
 * Carries out the WS-Eventing subscription manager operations against the repository. Subscribe
 * checks the request against the supported delivery modes and filter dialects, creates an
 * identifier, a manager address and a resource descriptor, and stores them. Unsubscribe, Renew and
 * GetStatus each rebuild a descriptor from the request's identifier and then delete it, re-expire
 * it or look it up. Rejected requests are reported as FaultException, most with an eventing
 * InvalidMessage sender code. Storage is reached only through Repository.RepositoryAccess, shared
 * via InternalSharedContext.
 */
namespace EnterpriseFramework.Notification
{
    using System;
    using System.ServiceModel;
    using EnterpriseFramework.Notification.Elements;
    using EnterpriseFramework.Notification.Repository;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.Collections.Specialized;
    using EnterpriseFramework.Log;

    public class SubscriptionManagerOperationProcessor : InternalSharedContext, ISubscriptionManager
    {
        /// <summary>
        /// Names of the delivery modes and filter dialects this instance accepts; both are fixed at
        /// construction and checked by Subscribe.
        /// </summary>
        protected string[] _delivering;
        protected string[] _filtering;

        /// <summary>
        /// Construction of the Service Class
        /// </summary>
        /// <param name="repository">Service Repository</param>
        /// <param name="property">Shared Properties</param>
        public SubscriptionManagerOperationProcessor(SubscriptionRepositoryManager repository, HybridDictionary property)
            : base(repository, property)
        {
            // Supported dialects and modes are read once here, from freshly built FilterDialect
            // and NotificationDeliveryMode objects, not per request.
            FilterDialect dialects = new FilterDialect();
            _filtering = dialects.AvailableDialects;

            NotificationDeliveryMode modes = new NotificationDeliveryMode();
            _delivering = modes.AvailableModes;
        }

        #region ------ Methods ------

        /// <summary>
        /// Process Subscription Request
        /// </summary>
        /// <param name="request">Subscription request</param>
        /// <returns>Subscription response</returns>
        public SubscribeResponse Subscribe(SubscribeRequest request)
        {
            //--Validate Expires
            ///-------------------------------------------------------------
            ///Could be handle at an extension attribute...
            ///-------------------------------------------------------------
            if (((Subscribe)request).Expires != null) { ((Subscribe)request).Expires.IsValidTime(false); }
            else { ((Subscribe)request).Expires = new Expires(DateTime.MaxValue); }

            ///-------------------------------------------------------------
            ///Could be handle at an extension attribute...
            ///-------------------------------------------------------------
            SupportedDeliveryMode delitering = new SupportedDeliveryMode(_delivering);
            // By now Expires is validated or, when absent, set to DateTime.MaxValue. The boolean
            // results of both IsSupported checks are discarded, so rejection rests on what
            // IsSupported does with true as its second argument.
            delitering.IsSupported(((Subscribe)request).Delivery.DeliveryMode, true);

            ///-------------------------------------------------------------
            ///Could be handle at an extension attribute...
            ///-------------------------------------------------------------
            SupportedDialect dialect = new SupportedDialect(_filtering);
            // The filter dialect is checked in the same way; when an event fires, FireSubscription
            // selects its evaluator by this dialect.
            dialect.IsSupported(((Subscribe)request).Filter.Dialect, true);

            ///------------------------------------------------------------
            /// Set the Identifier of the Request
            /// ------------------------------------------------------------
            Identifier identifier = new Identifier();

            ///----------------------------------------------------------------
            /// Set the Expire-Time of the Identifer
            /// ---------------------------------------------------------------
            Expires expires = ((Subscribe)request).Expires;

            ///----------------------------------------------------------------
            /// Create SubscriptionManager
            /// ---------------------------------------------------------------
            Uri to = OperationContext.Current.IncomingMessageHeaders.To;
            // The manager address is the To header this Subscribe arrived on, paired with the new
            // identifier; both go back to the subscriber in the response.
            SubscriptionManager manager = new SubscriptionManager(to, identifier);

            ///-------------------------------------------------------------------
            /// Create Resource-Descriptor
            /// ------------------------------------------------------------------
            ResourceDescriptor data = new ResourceDescriptor(identifier.Value, expires.Value);
            // FireSubscription later lists subscriptions by this topic. SubscriptionManagerService
            // fills it from the SubscriptionTopic header when the body lacks it, so it is null
            // only if neither has one.
            data.Topic = ((SubscribeRequest)request).SubscriptionTopic;

            ///---------------------------------------------
            /// Create Subscription object
            ///---------------------------------------------
            Subscription subscription = new Subscription(((Subscribe)request), manager);

            ///---------------------------------------------
            /// Store in the Repository
            /// --------------------------------------------
            string error = string.Empty;
            // Create reports problems through error rather than by throwing. Any non-empty text
            // becomes a fault with no eventing code, so the response is built only after a
            // successful store.
            Repository.RepositoryAccess.Create(data, subscription, out error);
            if (!string.IsNullOrEmpty(error))
            {
                throw new FaultException(error);
            }

            ///-----------------------------------------
            /// Create Response
            /// ----------------------------------------
            SubscribeResponse response = new SubscribeResponse(manager, expires);
            // The response echoes the requested or defaulted expiry, not a value chosen by the
            // repository.
            return response;
        }

        /// <summary>
        /// Process Unsubscription Request
        /// </summary>
        /// <param name="request">Unsubscription request</param>
        /// <returns>Unsubscription response</returns>
        public UnsubscribeResponse Unsubscribe(UnsubscribeRequest request)
        {
            ///--------------------------------------------------------
            /// Create Resource-Descriptor
            /// ------------------------------------------------------
            ResourceDescriptor data = new ResourceDescriptor(request.Identifier.Value);
            // The descriptor carries only the identifier. A null SubscriptionId means the request
            // had none usable, and it is rejected before storage is touched.
            if (data.SubscriptionId == null)
            {
                throw new FaultException(string.Format("Wrong ResourceDescriptor Identifier", data.SubscriptionId), FaultCode.CreateSenderFaultCode("InvalidMessage", "http://schemas.xmlsoap.org/ws/2004/08/eventing"));
            }

            ///----------------------------------------------------------
            /// Remove from Repository
            ///----------------------------------------------------------
            Repository.RepositoryAccess.Delete(data);

            ///-----------------------------------------
            /// Create Response
            ///-----------------------------------------
            UnsubscribeResponse response = new UnsubscribeResponse();
            return response;
        }

        /// <summary>
        /// Process Renewal Request
        /// </summary>
        /// <param name="request">Renewal request</param>
        /// <returns>Renewal response</returns>
        public RenewResponse Renew(RenewRequest request)
        {
            ///---------------------------------------------------------
            /// Set Expires
            ///---------------------------------------------------------
            if (((Renew)request).Expires != null) { ((Renew)request).Expires.IsValidTime(false); }
            else { ((Renew)request).Expires = new Expires(DateTime.MaxValue); }

            ///---------------------------------------------------------
            /// Create Resource-Descriptor
            ///---------------------------------------------------------
            ResourceDescriptor data = new ResourceDescriptor(request.Identifier.Value, ((Renew)request).Expires.Value);
            // Same identifier check as Unsubscribe; this descriptor also carries the new expiry,
            // validated or defaulted to DateTime.MaxValue just as in Subscribe.
            if (data.SubscriptionId == null)
            {
                throw new FaultException(string.Format("Wrong ResourceDescriptor Identifier", data.SubscriptionId), FaultCode.CreateSenderFaultCode("InvalidMessage", "http://schemas.xmlsoap.org/ws/2004/08/eventing"));
            }

            ///---------------------------------------------------------
            /// Change DateTime
            /// --------------------------------------------------------
            if (!Repository.RepositoryAccess.Expire(data)) 
            {
                // Expire returns false when no stored subscription has this identifier, and that
                // case becomes an InvalidMessage fault naming the identifier.
                throw new FaultException(
                    string.Format("The identifier '{0}' doesn't exist in the storage.", data.SubscriptionId),
                    FaultCode.CreateSenderFaultCode("InvalidMessage", "http://schemas.xmlsoap.org/ws/2004/08/eventing")
                 );
            }

            ///----------------------------------------
            /// Create Response
            ///----------------------------------------
            RenewResponse response = new RenewResponse(new Expires(data.Expires));
            // Echoes the expiry taken from the request, not a value read back from storage.
            return response;
        }

        /// <summary>
        /// Process Get Status Request
        /// </summary>
        /// <param name="request">Status request</param>
        /// <returns>Status response</returns>
        public StatusResponse GetStatus(StatusRequest request)
        {
            ///---------------------------------------------------------
            /// Create Resource-Descriptor
            /// --------------------------------------------------------
            ResourceDescriptor data = new ResourceDescriptor(request.Identifier.Value);
            if (data.SubscriptionId == null)
            {
                throw new FaultException(string.Format("Wrong ResourceDescriptor Identifier", data.SubscriptionId), FaultCode.CreateSenderFaultCode("InvalidMessage", "http://schemas.xmlsoap.org/ws/2004/08/eventing"));
            }

            ///---------------------------------------------------------
            /// Create Resource-Descriptor
            /// --------------------------------------------------------
            //Find the corrected SubscriptionManager
            data = Repository.RepositoryAccess.FindResourceDescriptor(data);
            // The lookup replaces data with the stored descriptor, so the reported expiry is the
            // one in storage; null means the identifier is unknown.
            if (data == null)
            {
                throw new FaultException(
                    string.Format("The identifier '{0}' doesn't exist in the storage.", request.Identifier.Value),
                    FaultCode.CreateSenderFaultCode("InvalidMessage", "http://schemas.xmlsoap.org/ws/2004/08/eventing")
                 );
            }

            ///-----------------------------------------
            /// Create Response
            /// ----------------------------------------
            StatusResponse response = new StatusResponse(new Expires(data.Expires));
            return response;
        }
        #endregion  

    }
}
