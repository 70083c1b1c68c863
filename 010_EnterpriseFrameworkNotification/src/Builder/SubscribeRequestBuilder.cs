/*
 * Collects the parts of a subscribe request (topic, delivery mode, notify and error endpoints,
 * expiry, filter and any number of custom headers) and turns them into a SubscribeRequest. Each
 * Add method wraps its argument in a part and stores it in a SubscribeRequestPartCollection, which
 * throws on a second topic, expiry, delivery mode, notify address, end address or filter but
 * accepts repeated headers. Build checks that delivery mode, error report address, expiry, notify
 * address and topic are present, then Assemble runs every part against a new request and rebuilds
 * the EndTo and NotifyTo addresses so they carry the custom headers of the matching type.
 */
using System;
using System.Collections.Generic;
using EnterpriseFramework.Notification.Elements;

using EnterpriseFramework.Notification.Builder.Subscription.Parts;

using System.ServiceModel.Channels;

namespace EnterpriseFramework.Notification.Builder
    {
    public enum SubscribeRequestPartType
        {
        DeliveryMode,
        ErrorReportTo,
        Expire,
        Filter,
        Header,
        NotifyTo,
        Topic,
        }

    public class SubscribeRequestBuilder : RequestBuilder<SubscribeRequestPartCollection, ISubscribeRequestPart, SubscribeRequest>
        {
        /// <summary>
        /// The base constructor has already created the empty part collection when this runs.
        /// </summary>
        public SubscribeRequestBuilder()
            {
            }

        /// <summary>
        /// Each enum value maps to one concrete part type; ErrorReportTo is answered by the end-to
        /// part that AddEventSinkReportTo adds.
        /// </summary>
        public bool ContainsPart( SubscribeRequestPartType part )
            {
            bool ret = false;
                  
            switch( part )
                {
                case SubscribeRequestPartType.DeliveryMode:
                    ret = PartCollection.FindPart(typeof(DeliveryModeSubscriptionPart)) != null;
                    break;
                case SubscribeRequestPartType.ErrorReportTo:
                    ret = PartCollection.FindPart(typeof(EventSinkEndToSubscriptionPart)) != null;
                    break;
                case SubscribeRequestPartType.Expire:
                    ret = PartCollection.FindPart(typeof(ExpiresSubscriptionPart)) != null;
                    break;
                case SubscribeRequestPartType.Filter:
                    ret = PartCollection.FindPart(typeof(FilterSubscriptionPart)) != null;
                    break;
                case SubscribeRequestPartType.Header:
                    ret = PartCollection.FindPart(typeof(HeaderSubscriptionPart)) != null;
                    break;
                case SubscribeRequestPartType.NotifyTo:
                    ret = PartCollection.FindPart(typeof(EventSinkNotifyToSubscriptionPart)) != null;
                    break;
                case SubscribeRequestPartType.Topic:
                    ret = PartCollection.FindPart(typeof(TopicSubscriptionPart)) != null;
                    break;
                }
            return ret;
            }

        /// <summary>
        /// Returns the header parts whose Type equals the argument, in insertion order, or an empty
        /// array when there are none.
        /// </summary>
        public ICustomHeader[] ListCustomHeaders(CustomHeaderType type)
            {
            List<ICustomHeader> headers = new List<ICustomHeader>();
            foreach (ISubscribeRequestPart part in PartCollection)
                {
                // The is-check comes first, so the cast to ICustomHeader only runs on header
                // parts.
                if( part is HeaderSubscriptionPart && type == ((ICustomHeader)part).Type )
                    headers.Add((ICustomHeader)part);
                }

            return headers.ToArray();
            }

        /// <summary>
        /// Removes the first stored part that the header equals and reports whether one was found.
        /// </summary>
        public bool RemoveCustomHeader(ICustomHeader header)
            {
            foreach (ISubscribeRequestPart part in PartCollection)
                {
                if (header.Equals(part))
                    {
                    PartCollection.Remove(part);
                    // Leaving the loop right after Remove matters: continuing to enumerate a List
                    // after it changed would throw InvalidOperationException.
                    return true;
                    }
                }
            return false;
            }

        public void ClearCustomHeader(CustomHeaderType type)
            {
            // Takes a snapshot array first so the removals below do not change the collection
            // being iterated.
            ICustomHeader[] headers = ListCustomHeaders(type);
            foreach( ICustomHeader header in headers )
                RemoveCustomHeader(header);
            }

        public void AddCustomHeader(CustomHeaderType type, string name, string @namespace, object value)
            {
            // Headers are never checked for duplicates, so two headers with the same name and
            // namespace are both kept and both become address headers.
            PartCollection.AddPart(new HeaderSubscriptionPart(type, name, @namespace, value));
            }

        public void RemoveTopic()
            {
            RemoveSingle(typeof (TopicSubscriptionPart));
            }

        /// <summary>
        /// Throws BuildPartException if a topic is already stored; call RemoveTopic first to change
        /// it.
        /// </summary>
        public void  AddTopic(string topic)
            {
            PartCollection.AddPart(new TopicSubscriptionPart(topic));
            }

        public void AddDeliveryMode(DeliveryMode mode)
            {
            // The mode is not checked here; DeliveryModeSubscriptionPart.Validate rejects anything
            // but Push and PushWithAck once Build runs.
            PartCollection.AddPart(new DeliveryModeSubscriptionPart(mode));
            }

        public void AddEventSinkNotifyTo(string nofityTo)
            {
            PartCollection.AddPart(new EventSinkNotifyToSubscriptionPart(nofityTo));
            }

        /// <summary>
        /// This address becomes request.EndTo in the part's Build, and this is the part the
        /// ErrorReportTo requirement looks for.
        /// </summary>
        public void AddEventSinkReportTo(string nofityTo)
            {
            PartCollection.AddPart(new EventSinkEndToSubscriptionPart(nofityTo));
            }

        public void RemoveFilter()
            {
            RemoveSingle(typeof(FilterSubscriptionPart));
            }

        public void AddXPathFilter(IList<PrefixNameSpacePair> prefixNamespace, string xpathFilter)
            {
            PartCollection.AddPart(new FilterSubscriptionPart(prefixNamespace,xpathFilter));
            }

        /// <summary>
        /// Stores a FilterSubscriptionPart like AddXPathFilter but with an explicit dialect; either
        /// way only one filter may be present.
        /// </summary>
        public void AddCustomFilter(string dialect, IList<PrefixNameSpacePair> prefixNamespace, string xpathFilter)
            {
            PartCollection.AddPart(new FilterSubscriptionPart(dialect,prefixNamespace, xpathFilter));
            }

        public void RemoveExpireTime()
            {
            RemoveSingle(typeof (ExpiresSubscriptionPart));
            }

        /// <summary>
        /// Removes only the first part of exactly this type and does nothing when none is stored.
        /// </summary>
        private void RemoveSingle(Type type)
            {
            ISubscribeRequestPart part = PartCollection.FindPart(type);
            if (part != null)
                PartCollection.Remove(part);
            }

        public void AddExpire(TimeSpan timeOut)
            {
            // A second expiry, by duration or by date, throws BuildPartException; call
            // RemoveExpireTime first to change it.
            PartCollection.AddPart( new ExpiresSubscriptionPart(timeOut));
            }

        public void AddExpire(DateTime date)
            {
            PartCollection.AddPart(new ExpiresSubscriptionPart(date));
            }
        
        #region Overrides of RequestBuilder<SubscribeRequestPartCollection,SubscribeRequestParts,SubscribeRequest>

        protected override SubscribeRequest Assemble()
            {
            SubscribeRequest request = new SubscribeRequest();
            // Must run before the address step below, which reads request.EndTo, set here by the
            // end-to part, and request.Delivery.NotifyTo.
            AssembleParts(request);

            completeNotfytoAndEndto(request);

            return request;
            }

        private void completeNotfytoAndEndto( SubscribeRequest request )
            {
            // Keeps the Uri the parts produced and replaces the address with one that also carries
            // every ReportTo custom header; with no such headers the address gets an empty header
            // list.
            request.EndTo = new System.ServiceModel.EndpointAddress(request.EndTo.Uri,
                                                                    createAddressHeaders(request,
                                                                                         ListCustomHeaders(
                                                                                             CustomHeaderType.
                                                                                                 ReportTo)));

            // Same rebuild for the notify address using the NotifyTo headers; Delivery.NotifyTo
            // must already be set or reading its Uri throws.
            request.Delivery.NotifyTo = new System.ServiceModel.EndpointAddress(request.Delivery.NotifyTo.Uri,
                                                                    createAddressHeaders(
                                                                                      request,
                                                                                      ListCustomHeaders(
                                                                                             CustomHeaderType.
                                                                                                  NotifyTo)));

            }

        /// <summary>
        /// Turns each custom header into a WCF AddressHeader from its name, namespace and value,
        /// after the header part has validated itself and written into the request.
        /// </summary>
        private System.ServiceModel.Channels.AddressHeader[] createAddressHeaders(
            SubscribeRequest request,
            ICustomHeader[] all)
            {
            List<AddressHeader> headers = new List<AddressHeader>();
            foreach (ICustomHeader header in all)
                {
                // Every ICustomHeader here comes from ListCustomHeaders, so each is a
                // HeaderSubscriptionPart stored in the part collection and therefore also an
                // ISubscribeRequestPart.
                ISubscribeRequestPart part = header as ISubscribeRequestPart;
                part.Validate();
                part.Build( request );
                AddressHeader added = AddressHeader.CreateAddressHeader(header.Name, header.Namespace, header.Value);
                headers.Add(added);
                }

            return headers.ToArray();
            }
        #endregion

        #region Overrides of RequestBuilder<SubscribeRequestPartCollection,SubscribeRequestParts,SubscribeRequest>

        /// <summary>
        /// Checked in this order, so the exception names the first missing part; Filter and Header
        /// are optional.
        /// </summary>
        protected override void ValidateRequiredPartsExist()
            {
            if (!ContainsPart(SubscribeRequestPartType.DeliveryMode))
                throw CreateRequiredException(SubscribeRequestPartType.DeliveryMode.ToString());
            if (!ContainsPart(SubscribeRequestPartType.ErrorReportTo))
                throw CreateRequiredException(SubscribeRequestPartType.ErrorReportTo.ToString());
            if (!ContainsPart(SubscribeRequestPartType.Expire))
                throw CreateRequiredException(SubscribeRequestPartType.Expire.ToString());
            if (!ContainsPart(SubscribeRequestPartType.NotifyTo))
                throw CreateRequiredException(SubscribeRequestPartType.NotifyTo.ToString());
            if (!ContainsPart(SubscribeRequestPartType.Topic))
                throw CreateRequiredException(SubscribeRequestPartType.Topic.ToString());
            }

        #endregion
        }

    public class SubscribeRequestPartCollection : BuildPartCollection<ISubscribeRequestPart>
        {
        #region Overrides of BuildPartCollection<ISubscribeRequestPart>

        /// <summary>
        /// Compares the incoming part with the stored ones by exact type; header parts and any
        /// other type fall through with no check.
        /// </summary>
        protected override void ValidateDuplication(ISubscribeRequestPart part)
            {
            if( part is TopicSubscriptionPart && TopicPartExist() )
                throw CreateDuplicateException("Topic");
            else if( part is ExpiresSubscriptionPart && ExpirePartExist() )
                throw CreateDuplicateException("Expire");
            else if( part is DeliveryModeSubscriptionPart && DeliveryModePartExist() )
                throw CreateDuplicateException("DeliveryMode");
            else if( part is EventSinkNotifyToSubscriptionPart && EventSinkNotifyToPartExist() )
                throw CreateDuplicateException("NotifyTo");
            else if( part is EventSinkEndToSubscriptionPart && EventSinkEndToPartExist() )
                throw CreateDuplicateException("EndTo");
            else if( part is ExpiresSubscriptionPart && ExpirePartExist() )
                throw CreateDuplicateException("Expire");
            else if( part is FilterSubscriptionPart && FilterPartExist() )
                throw CreateDuplicateException("Filter");
            }
        #endregion

        private bool EventSinkNotifyToPartExist()
            {
            return FindPart(typeof( EventSinkNotifyToSubscriptionPart)) != null;
            }

        private bool EventSinkEndToPartExist()
            {
            return FindPart(typeof( EventSinkEndToSubscriptionPart)) != null;
            }

        private bool FilterPartExist()
            {
            return FindPart(typeof( FilterSubscriptionPart)) != null;
            }

        private bool DeliveryModePartExist()
            {
            return FindPart(typeof( DeliveryModeSubscriptionPart)) != null;
            }

        private bool ExpirePartExist()
            {
            return FindPart(typeof( ExpiresSubscriptionPart)) != null;
            }

        private bool TopicPartExist()
            {
            return FindPart(typeof(TopicSubscriptionPart)) != null;
            }
        }
    }
