/*
 * Builds a StatusRequest that must carry exactly one identifier, given either directly or taken
 * from a SubscribeResponse. Parts go into a StatusRequestPartCollection that rejects a second
 * identifier, and Build checks for the identifier before Assemble creates the request and lets the
 * part write into it.
 */
using System.Collections.Generic;

using EnterpriseFramework.Notification.Elements;
using EnterpriseFramework.Notification.Builder.Status.Parts;

namespace EnterpriseFramework.Notification.Builder
    {
    public enum StatusRequestPartType
        {
        Identifier,
        }

    public class StatusRequestBuilder : RequestBuilder<StatusRequestPartCollection, IStatusRequestPart, StatusRequest>
        {

        public void  AddIdentifier(Identifier id)
            {
            // Throws BuildPartException if an identifier part is already stored; call
            // RemoveIdentifier first to replace it.
            PartCollection.AddPart(new IdentifierStatusPart(id));
            }

        public void RemoveIdentifier()
            {
            IStatusRequestPart id = PartCollection.FindPart(typeof(IdentifierStatusPart));
            if (id != null)
                PartCollection.Remove(id);
            }

        /// <summary>
        /// Only the Identifier case exists, so any other value yields false.
        /// </summary>
        public bool ContainsPart(StatusRequestPartType type)
            {
            bool ret = false;
            switch (type)
                {
                case StatusRequestPartType.Identifier:
                    ret = PartCollection.FindPart(typeof(IdentifierStatusPart)) != null;
                    break;
                }
            return ret;
            }

        public void AddIdentifier(SubscribeResponse response)
            {
            // Reads the identifier from the response's subscription manager, which builds it from
            // its endpoint address; a null response or manager throws NullReferenceException here
            // rather than during Build.
            PartCollection.AddPart(new IdentifierStatusPart(response.SubscriptionManager.Identifier));
            }

        #region Overrides of RequestBuilder<StatusRequestPartCollection,StatusRequestParts,StatusRequest>

        protected override StatusRequest Assemble()
            {
            StatusRequest request = new StatusRequest();
            AssembleParts(request);
            return request;
            }

        #endregion

        #region Implementation of RequestBuilder<StatusRequestPartCollection,StatusRequestParts,StatusRequest>

        protected override void ValidateRequiredPartsExist()
            {
            // The identifier is the only part and it is required.
            if (!ContainsPart(StatusRequestPartType.Identifier))
                throw CreateRequiredException(StatusRequestPartType.Identifier.ToString());
            }

        #endregion
        }

    public class StatusRequestPartCollection : BuildPartCollection<IStatusRequestPart>
        {
        #region Overrides of BuildPartCollection<IStatusRequestPart>

        protected override void ValidateDuplication(IStatusRequestPart part)
            {
            if (part is IdentifierStatusPart && IdentifierExist())
                throw CreateDuplicateException(StatusRequestPartType.Identifier.ToString());
            }
        #endregion

        private bool IdentifierExist()
            {
            return FindPart(typeof(IdentifierStatusPart)) != null;
            }
        }
    }
