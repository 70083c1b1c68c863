/*
 * Extends ActorDTO with login data, a person link and flags for active status and forced password
 * change, projected from the User entity. None of its own members carries a change-track
 * attribute.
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
    [ProjectionMap(typeof(User))]
    public class UserDTO : ActorDTO
    {
        [DataMember]
        [ProjectionMap]
        public String Password { get; set; }

        [DataMember]
        [ProjectionMap]
        public String Handler { get; set; }

        /// <summary>
        /// RegistrationID reads as Guid.Empty until set.
        /// </summary>
        [DataMember]
        [ProjectionMap]
        public Guid RegistrationID { get; set; }

        /// <summary>
        /// Password_LastUpdate is non-nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        [ProjectionMap]
        public DateTime Password_LastUpdate { get; set; }

        [DataMember]
        [ProjectionMap]
        public long gnr_Person_Id { get; set; }

        [DataMember]
        [ProjectionMap]
        public bool IsActive { get; set; }

        [DataMember]
        [ProjectionMap]
        public bool ForceChangePassword { get; set; }



    }
}
