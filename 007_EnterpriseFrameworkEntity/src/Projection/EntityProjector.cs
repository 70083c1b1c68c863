/*
 * Builds a pair of projectors around a single ProjectorPolicy: one copies data transfer objects
 * into entities, and the other copies entities into DTOs. Both hold the same policy instance, so
 * include/exclude lists and flags changed through Policy affect both directions.
 */
using System.Data.Objects.DataClasses;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.Projection
{
    /// <summary>
    /// کپی کردن مقادیر برای فلوهای انتقال و مدل بار رکورد 
    /// </summary>
    public sealed class EntityProjector
    {
        ProjectorPolicy _policy;
        Projector _fromDTO, _fromEntityObject;

        public EntityProjector()
        {
            _policy = new ProjectorPolicy();
            _fromDTO = new FromDataTransferObject(_policy);
            _fromEntityObject = new FromEntityObject(_policy);
        }

        /// <summary>
        /// isUpdateMode reaches only the DTO-to-entity projector. When it is true, CopyCore copies
        /// ServerDateTime-marked properties instead of writing DateTime.Now into them.
        /// </summary>
        public EntityProjector(bool isUpdateMode)
        {
            _policy = new ProjectorPolicy();
            _fromDTO = new FromDataTransferObject(_policy, isUpdateMode);
            _fromEntityObject = new FromEntityObject(_policy);
        }

        public ProjectorPolicy Policy { get { return this._policy; } }

        public Projector FromDataTransferObject { get { return this._fromDTO; } }

        public Projector FromEntityObject { get { return this._fromEntityObject; } }

    }
}
