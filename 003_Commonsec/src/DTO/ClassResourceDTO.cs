/*
 * Extends ResourceDTO with an Assembly name, projected from the Class entity and change-tracked
 * like the base resource's scalar members.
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
    [ProjectionMap(typeof(Class))]
    public class ClassResourceDTO : ResourceDTO
    {
        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack]
        public String Assembly { get; set; }
    }
}
