/*
 * PermissionDTO links one permission to nested application, actor, resource, member, scope and
 * rule objects. PermissionResultDTO flattens a result into plain names, integer codes and an actor
 * Guid. Neither carries projection attributes.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Common.sec.DTO
{
    [DataContract]
    public class PermissionDTO
    {
        [DataMember]
        public int PermissionID { get; set; }
        [DataMember]
        public long? OfficeId { get; set; }
        [DataMember]
        public ScopeDTO Scope { get; set; }
        /// <summary>
        /// Access is nullable, so besides true and false it can hold no value at all.
        /// </summary>
        [DataMember]
        public bool? Access { get; set; }
        [DataMember]
        public ApplicationDTO Application { get; set; }
        [DataMember]
        public ActorDTO Actor { get; set; }
        [DataMember]
        public ResourceDTO Resource { get; set; }
        [DataMember]
        public ResourceMemberDTO Member { get; set; }
        [DataMember]
        public RuleDTO Rule { get; set; }
    }

    [DataContract]
    public class PermissionResultDTO
    {
        [DataMember]
        public Guid Actor { get; set; }

        [DataMember]
        public String ResourceName { get; set; }

        [DataMember]
        public String ResourceNamespace { get; set; }

        [DataMember]
        public String ResourceAssembly { get; set; }

        [DataMember]
        public String OperationName { get; set; }

        [DataMember]
        public String OperationSignature { get; set; }

        /// <summary>
        /// OperationType is an int, wider than the byte OperationDTO.Type, and RuleType likewise
        /// widens the Int16 RuleDTO.Type.
        /// </summary>
        [DataMember]
        public int OperationType { get; set; }


        [DataMember]
        public Boolean? Access { get; set; }

        [DataMember]
        public String Rule { get; set; }

        [DataMember]
        public int RuleType { get; set; }

        [DataMember]
        public int ResourceType { get; set; }

        [DataMember]
        public String ScopeName { get; set; }

        [DataMember]
        public int AppliacationId { get; set; }

        /// <summary>
        /// OfficeId here is not nullable, unlike PermissionDTO.OfficeId, so an unset office reads
        /// as 0.
        /// </summary>
        [DataMember]
        public long OfficeId { get; set; }

        [DataMember]
        public int Operator { get; set; }
    }
}
