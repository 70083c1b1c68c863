/*
 * Pairs two projectors over one shared ProjectorPolicy. FromDataTransferObject copies DTOs into
 * entity objects, and FromEntityObject copies entity objects into DTOs. Both hold the same policy
 * instance that Policy returns, so changing that policy affects both directions at once.
 */
namespace EnterpriseFramework.Entity.Projection
{
    public sealed class EF6EntityProjector
    {
        private EF6Projector _fromDTO;
        private EF6Projector _fromEntityObject;
        private ProjectorPolicy _policy;

        public EF6EntityProjector()
        {
            this._policy = new ProjectorPolicy();
            this._fromDTO = new EF6FromDataTransferObject(this._policy);
            this._fromEntityObject = new EF6FromEntityObject(this._policy);
        }

        /// <summary>
        /// Update mode reaches only the DTO-to-entity projector. There, target properties marked
        /// with ServerDateTimeAttribute take the current time instead of the source value.
        /// </summary>
        public EF6EntityProjector(bool isUpdateMode)
        {
            this._policy = new ProjectorPolicy();
            this._fromDTO = new EF6FromDataTransferObject(this._policy, isUpdateMode);
            this._fromEntityObject = new EF6FromEntityObject(this._policy);
        }

        public EF6Projector FromDataTransferObject
        {
            get
            {
                return this._fromDTO;
            }
        }

        public EF6Projector FromEntityObject
        {
            get
            {
                return this._fromEntityObject;
            }
        }

        public ProjectorPolicy Policy
        {
            get
            {
                return this._policy;
            }
        }
    }
}
