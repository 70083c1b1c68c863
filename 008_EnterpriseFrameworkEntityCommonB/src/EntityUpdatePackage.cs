/*
 * Serializable carrier for a list of entities to update and the confirmation results that go with
 * them.
 */
using System.Runtime.Serialization;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.ConfirmationResult;
using System.Collections.Generic;

namespace EnterpriseFramework.Entity.Common.Base
{
    [DataContract]
    public class EntityUpdatePackage
    {
        [DataMember]
        public List<IBaseEntity> Entities { get; set; } = new List<IBaseEntity>();

        public EntityUpdatePackage()
        {
        }

        /// <summary>
        /// Stores the given list itself, so later changes to that list show in the package.
        /// </summary>
        public EntityUpdatePackage(List<IBaseEntity> entities)
        {
            Entities = entities;
        }

        [DataMember]
        public List<ConfirmationResult> ConfirmationResult { get; set; }
    }
}
