/*
 * Extends ResourceMemberDTO with a signature, a one-byte type code and the ID of its owning
 * resource, projected from the Operation entity.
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
    [ProjectionMap(ClassMap = typeof(Operation))]
    public class OperationDTO : ResourceMemberDTO
    {
        [DataMember]
        [ProjectionMap]
        public String Signature { get; set; }

        /// <summary>
        /// As a byte, Type holds values 0 to 255.
        /// </summary>
        [DataMember]
        [ProjectionMap]
        public byte Type { get; set; }
        
        /// <summary>
        /// ResourceID is a reference into the Resources set, not the operation's own key.
        /// </summary>
        [DataMember]
        [EntityRef(Container = "SecurityRepositoryContainer.Resources", ReferenceEntityType = typeof(Resource))]
        public int ResourceID { get; set; }
    }
}
