/*
 * Carries one resource of an application as a data contract, its scalar members marked for
 * projection and change tracking. ClassResourceDTO and UsecaseResourceDTO derive from it.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Entity.ChangeTracker;
using Common.sec.SecurityRepository;

namespace Common.sec.DTO
{
    [DataContract]
    public class ResourceDTO
    {
        /// <summary>
        /// The projection attribute names ResourceID, and the key attribute ties ID to the
        /// Resources set of SecurityRepositoryContainer.
        /// </summary>
        [DataMember]
        [ProjectionMap("ResourceID")]
        [PropertyChangeTrack()]
        [EntityKey(Container = "SecurityRepositoryContainer.Resources", KeyName = "ResourceID", ReferenceEntityType = typeof(Resource))]
        public int ID { get; set; }

        /// <summary>
        /// ApplicationID references the owning application and has neither projection nor
        /// change-track attributes.
        /// </summary>
        [DataMember]
        [EntityRef(Container = "SecurityRepositoryContainer.Applications", ReferenceEntityType = typeof(Application))]
        public int ApplicationID { get; set; }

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
        public String Namespace { get; set; }
    }
}
