/*
 * Builds a RenewRequest from at most one expiry part and at most one identifier part. The builder
 * adds and removes parts through its RenewRequestPartCollection, which throws BuildPartException
 * on a second part of the same kind. Build in the base class then requires an expiry part before
 * Assemble creates the request and lets each part validate and write itself into it. An identifier
 * may be left out.
 */
using System;
using System.Collections.Generic;
using EnterpriseFramework.Notification.Elements;
using EnterpriseFramework.Notification.Builder.Renew.Parts;

namespace EnterpriseFramework.Notification.Builder
    {
    public enum RenewRequestPartType
        {
        Expires,
        Identifier,
        }

    public class RenewRequestBuilder : RequestBuilder<RenewRequestPartCollection, IRenewRequestPart, RenewRequest>
        {
        #region Overrides of RequestBuilder<RenewRequestPartCollection,RenewRequestParts>

        /// <summary>
        /// Only Expires is required; a request without an identifier still passes this check.
        /// </summary>
        protected override void ValidateRequiredPartsExist()
            {
            if (!ContainsPart(RenewRequestPartType.Expires))
                throw CreateRequiredException(RenewRequestPartType.Expires.ToString());
            }

        #endregion

        public void AddExpires(DateTime date)
            {
            // Throws BuildPartException if an expiry is already stored, whether it was given as a
            // date or a duration; call RemoveExpires first to replace it.
            PartCollection.AddPart(new ExpiresRenewPart(date));
            }

        public void AddExpires(TimeSpan time)
            {
            PartCollection.AddPart(new ExpiresRenewPart(time));
            }

        public void RemoveExpires()
            {
            // Looks up by the exact part type, so removing when none is present does nothing.
            IRenewRequestPart expires = PartCollection.FindPart(typeof (ExpiresRenewPart));
            if( expires != null)
                PartCollection.Remove( expires );
            }

        public void AddIdentifier(Identifier id)
            {
            PartCollection.AddPart(new IdentifierRenewPart(id));
            }

        public void RemoveIdentifier()
            {
            IRenewRequestPart id = PartCollection.FindPart(typeof(IdentifierRenewPart));
            if (id != null)
                PartCollection.Remove(id);
            }

        /// <summary>
        /// Maps the enum value to its concrete part type; a value outside the two cases returns
        /// false.
        /// </summary>
        private bool ContainsPart(RenewRequestPartType type)
            {
            bool ret = false;
            switch(type)
                {
                case RenewRequestPartType.Expires:
                    ret = PartCollection.FindPart(typeof (ExpiresRenewPart) ) != null;
                    break;
                case RenewRequestPartType.Identifier:
                    ret = PartCollection.FindPart(typeof (IdentifierRenewPart)) != null;
                    break;
                }
            return ret;
            }
        
        #region Overrides of RequestBuilder<RenewRequestPartCollection,RenewRequestParts,RenewRequest>

        protected override RenewRequest Assemble()
            {
            RenewRequest request = new RenewRequest();
            AssembleParts(request);
            return request;
            }

        #endregion
        }

    public class RenewRequestPartCollection : BuildPartCollection<IRenewRequestPart>
        {
        #region Overrides of BuildPartCollection<IRenewRequestPart>
        /// <summary>
        /// Checks the incoming part against the parts already stored; a part of any other type
        /// passes without a check.
        /// </summary>
        protected override void ValidateDuplication(IRenewRequestPart part)
            {
            if( part is IdentifierRenewPart  && IdentifierExist() )
                throw CreateDuplicateException(RenewRequestPartType.Identifier.ToString() );
            else if( part is ExpiresRenewPart && ExpireExists()   )
                throw CreateDuplicateException(RenewRequestPartType.Expires.ToString()  );
            }
        #endregion

        private bool ExpireExists()
            {
            return  FindPart(typeof(ExpiresRenewPart)) != null;
            }

        private bool IdentifierExist()
            {
            return FindPart(typeof(IdentifierRenewPart)) != null;
            }
        }
    }
