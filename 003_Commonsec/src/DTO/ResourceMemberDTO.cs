/*
 * Base data contract for members of a resource, holding an ID, name and description; OperationDTO
 * and TaskDTO extend it.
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
    public class ResourceMemberDTO
    {
        /// <summary>
        /// ID maps from MemberID in the Members set; no member here is marked for change tracking.
        /// </summary>
        [DataMember]
        [ProjectionMap("MemberID")]
        [EntityKey(Container = "SecurityRepositoryContainer.Members", KeyName = "MemberID", ReferenceEntityType = typeof(Member))]
        public int ID { get; set; }

        [DataMember]
        [ProjectionMap]
        public String Name { get; set; }

        [DataMember]
        [ProjectionMap]
        public String Description { get; set; }

    }
}
