/*
 * Carries a subscription Identifier into a StatusRequest. Validate refuses a null identifier, and
 * Build assigns the stored identifier to the request's Identifier property.
 */
using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder.Status.Parts
{
    internal class IdentifierStatusPart : IStatusRequestPart
    {
        private Identifier _id;

        /// <param name="id"></param>
        public IdentifierStatusPart(Identifier id)
        {
            this._id = id;
        }

        public void Validate()
        {
            if (_id == null)
                throw new BuildPartException("Identifier can not be null");
        }

        public void Build(StatusRequest request)
        {
            request.Identifier = _id;
        }
    }
}
