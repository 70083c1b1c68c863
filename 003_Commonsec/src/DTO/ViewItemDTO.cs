/*
 * Carries one item of a view definition, with every member projected and change-tracked and a link
 * back to its parent definition.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using Common.sec.SecurityRepository;
using EnterpriseFramework.Entity.ChangeTracker;

namespace Common.sec.DTO
{
    [DataContract]
    public class ViewItemDTO
    {
        /// <summary>
        /// Keyed as ViewItemID in the ViewItem set with sec_ViewItem as entity type, while
        /// projection uses Id.
        /// </summary>
        [ProjectionMap("Id")]
        [PropertyChangeTrack()]
        [EntityKey(Container = "SecurityRepositoryContainer.ViewItem", KeyName = "ViewItemID", ReferenceEntityType = typeof(sec_ViewItem))]
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack()]
        public String Name { get; set; }

        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack()]
        public String Description { get; set; }

        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack()]
        public long ViewDefinitionId { get; set; }
    }
}
