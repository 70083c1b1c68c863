/*
 * Carries one application across a service boundary as a data contract. Each scalar member is
 * marked for projection and change tracking, and a nested default scope rides along.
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
    public class ApplicationDTO
    {
        /// <summary>
        /// The projection attribute names ApplicationID rather than ID. The key attribute ties this
        /// value to the Applications set of SecurityRepositoryContainer.
        /// </summary>
        [ProjectionMap("ApplicationID")]
        [PropertyChangeTrack()]
        [EntityKey(Container = "SecurityRepositoryContainer.Applications", KeyName = "ApplicationID", ReferenceEntityType = typeof(Application))]
        [DataMember]
        public int ID { get; set; }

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
        /// DefaultScope has only DataMember, so it is serialized but carries no projection or
        /// change-track attribute.
        /// </summary>
        [DataMember]
        public ScopeDTO DefaultScope { get; set; }
    }
}
