/*
 * Carries a subscription Identifier into a RenewRequest. Validate refuses a null identifier, and
 * Build assigns the stored identifier to the request's Identifier property.
 */
using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder.Renew.Parts
{
    internal class IdentifierRenewPart : IRenewRequestPart
    {
        private Identifier _id;

        /// <param name="id"></param>
        internal IdentifierRenewPart(Identifier id)
        {
            this._id = id;
        }

        public void Validate()
        {
            if (_id == null)
                throw new BuildPartException("Identifier can not be null");
        }

        public void Build(RenewRequest request)
        {
            request.Identifier = _id;
        }
    }
}
