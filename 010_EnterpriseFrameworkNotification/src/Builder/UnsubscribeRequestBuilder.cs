/*
 * Builds an UnsubscribeRequest around a single required identifier, taken directly or from a
 * SubscribeResponse. The UnsubscribeRequestPartCollection rejects a second identifier when it is
 * added, Build rejects a builder with none, and Assemble lets the one part copy its identifier
 * into the new request's Identifier header.
 */
using System.Collections.Generic;
using EnterpriseFramework.Notification.Builder.Unsubscribe.Parts;
using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder
    {
    public enum UnsubscribeRequestPartType
        {
        Identifier,
        }

    public class UnsubscribeRequestBuilder : RequestBuilder<UnsubscribeRequestPartCollection, IUnsubscribeRequestPart, UnsubscribeRequest>
        {


        public void  AddIdentifier(Identifier id)
            {
            // A null identifier is accepted here; it is only rejected at Build, when the part's
            // Validate runs.
            PartCollection.AddPart(new IdentifierUnsubscribePart(id));
            }

        public void RemoveIdentifier()
            {
            // Does nothing when no identifier part is stored.
            IUnsubscribeRequestPart id = PartCollection.FindPart(typeof(IdentifierUnsubscribePart));
            if (id != null)
                PartCollection.Remove(id);
            }

        public bool ContainsPart(UnsubscribeRequestPartType type)
            {
            bool ret = false;
            switch (type)
                {
                case UnsubscribeRequestPartType.Identifier:
                    ret = PartCollection.FindPart(typeof(IdentifierUnsubscribePart)) != null;
                    break;
                }
            return ret;
            }

        public void AddIdentifier(SubscribeResponse response)
            {
            // A null response, or one without a subscription manager, throws
            // NullReferenceException here, before any part is stored.
            PartCollection.AddPart(new IdentifierUnsubscribePart(response.SubscriptionManager.Identifier));
            }

        #region Overrides of RequestBuilder<UnsubscribeRequestPartCollection,UnsubscribeRequestParts,UnsubscribeRequest>

        protected override UnsubscribeRequest Assemble()
            {
            UnsubscribeRequest request = new UnsubscribeRequest();
            AssembleParts(request);
            return request;
            }

        #endregion

        #region Implementation of RequestBuilder<UnsubscribeRequestPartCollection,UnsubscribeRequestParts,UnsubscribeRequest>

        protected override void ValidateRequiredPartsExist()
            {
            // Checks presence only; a stored part holding a null identifier passes here and fails
            // later in AssembleParts.
            if (!ContainsPart(UnsubscribeRequestPartType.Identifier))
                throw CreateRequiredException(UnsubscribeRequestPartType.Identifier.ToString());
            }

        #endregion
        }

    public class UnsubscribeRequestPartCollection : BuildPartCollection<IUnsubscribeRequestPart>
        {
        #region Overrides of BuildPartCollection<IUnsubscribeRequestPart>

        protected override void ValidateDuplication(IUnsubscribeRequestPart part)
            {
            // Only identifier parts are checked; the builder adds no other kind.
            if (part is IdentifierUnsubscribePart && IdentifierExist())
                throw CreateDuplicateException(UnsubscribeRequestPartType.Identifier.ToString());
            }
        #endregion

        private bool IdentifierExist()
            {
            return FindPart(typeof(IdentifierUnsubscribePart)) != null;
            }
        }
    }
