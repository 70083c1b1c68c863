/*
 * Turns an error-report address string into the EndTo endpoint of a subscribe request; Validate
 * parses and stores the Uri and Build uses it, so Validate must run first.
 */
using System;
using System.ServiceModel;


namespace EnterpriseFramework.Notification.Builder.Subscription.Parts
    {
    internal class EventSinkEndToSubscriptionPart : ISubscribeRequestPart
        {
        public EventSinkEndToSubscriptionPart(string reportTo)
            {
            _reportTo=reportTo;
            }
        
        #region Implementation of IRequestPart<SubscribeRequest>

        public void Validate()
            {
            // Null, empty and whitespace-only text is rejected; other text must parse as an
            // absolute URI, so "abc" fails with the Uri exception kept as the inner exception.
            if (_reportTo == null || _reportTo.Trim().Length == 0)
                throw new BuildPartException("EndTo can not be null or empty.");
            try
                {
                _uri = new Uri(_reportTo);
                }
            catch (Exception ex)
                {
                throw new BuildPartException("Could not create uri for EndTo." ,ex);
                }
            }

        public void Build(Elements.SubscribeRequest request)
            {
            EndpointAddress uri = new EndpointAddress(_uri);
            request.EndTo = uri;
            }
        #endregion

        private string _reportTo;
        private Uri _uri;
        }
    }
