/*
 * Carries the identifier for an unsubscribe request, rejecting null in Validate and assigning it
 * to request.Identifier in Build.
 */
using System.ServiceModel;
using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder.Unsubscribe.Parts
    {
    class IdentifierUnsubscribePart : IUnsubscribeRequestPart
        {
        public IdentifierUnsubscribePart(Identifier id)
            {
            _id = id;            
            }
        #region Implementation of IRequestPart<UnsubscribeRequest>

        public void Validate()
            {
            // A null identifier is only caught here, at build time, not when the builder's
            // AddIdentifier stores it.
            if (_id == null)
                throw new BuildPartException("Identifier can not be null");
            }

        public void Build(UnsubscribeRequest request)
            {
            request.Identifier = _id;
            }
        #endregion

        private Identifier _id;
        }
    }
