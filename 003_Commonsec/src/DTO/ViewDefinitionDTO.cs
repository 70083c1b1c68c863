/*
 * Carries a view definition with its name, namespace, description and version, plus the list of
 * view items that belong to it. Scalar members are projected and change-tracked.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using Common.sec.SecurityRepository;
using EnterpriseFramework.Entity.ChangeTracker;

namespace Common.sec.DTO
{
    [DataContract]
    public class ViewDefinitionDTO
    {
        /// <summary>
        /// The projection attribute names Id while the key attribute names ViewDefinitionID in the
        /// ViewDefinition set, so the two names differ.
        /// </summary>
        [ProjectionMap("Id")]
        [PropertyChangeTrack()]
        [EntityKey(Container = "SecurityRepositoryContainer.ViewDefinition", KeyName = "ViewDefinitionID", ReferenceEntityType = typeof(sec_ViewDefinition))]
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack()]
        public String Name { get; set; }

        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack()]
        public String Namespace { get; set; }
        
        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack()]
        public String Description { get; set; }

        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack()]
        public String Version { get; set; }

        /// <summary>
        /// ViewItems starts null and has no projection attribute.
        /// </summary>
        [DataMember]
        public List<ViewItemDTO> ViewItems { get; set; }
    }
}
