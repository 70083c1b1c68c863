/*
 * Extends ActorDTO with the owning application's ID and a scope name, projected from the Role
 * entity.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using Common.sec.SecurityRepository;

namespace Common.sec.DTO
{
    [DataContract]
    [ProjectionMap(typeof(Role))]
    public class RoleDTO : ActorDTO
    {
        public RoleDTO()
        {
            // Uses the same text as ScopeDTO.DefaultApplicationScope, so a new role starts in the
            // scope ScopeDTO treats as default.
            ScopeName = "Default";
        }
        [DataMember]
        [EntityRef(Container = "SecurityRepositoryContainer.Applications", ReferenceEntityType = typeof(Application))]
        public int ApplicationID { get; set; }

        [DataMember]
        public String ScopeName { get; set; }
    }
}
