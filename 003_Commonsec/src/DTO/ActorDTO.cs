/*
 * Flat, serializable data contract for an actor, whose attributes project each property from the
 * Actor entity.
 */
using System;
using System.Runtime.Serialization;
using Common.sec.SecurityRepository;
using EnterpriseFramework.Entity.Projection;

namespace Common.sec.DTO
{
    [DataContract]
    [ProjectionMap(typeof(Actor))]
    public class ActorDTO
    {
        #region Prop

        /// <summary>
        /// ID is filled from the entity's ActorID and marked as the key into the Actors set of
        /// SecurityRepositoryContainer.
        /// </summary>
        [DataMember]
        [ProjectionMap("ActorID")]
        [EntityKey(Container = "SecurityRepositoryContainer.Actors", ReferenceEntityType = typeof(Actor), KeyName = "ActorID")]
        public Guid ID { get; set; }

        [DataMember]
        [ProjectionMap]
        public string Description { get; set; }

        [DataMember]
        [ProjectionMap]
        public string QualifiedName { get; set; }

        [DataMember]
        [ProjectionMap]
        public string Name { get; set; }

        #endregion
    }
}
