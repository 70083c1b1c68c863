/*
 * Extends ResourceMemberDTO with a title, a scope and a list of operations, projected from the
 * Task entity.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using Common.sec.SecurityRepository;
using System.Collections.Generic;

namespace Common.sec.DTO
{
    [DataContract]
    [ProjectionMap(ClassMap = typeof(Task))]
    public class TaskDTO : ResourceMemberDTO
    {
        /// <summary>
        /// Operations starts null, since no constructor creates the list.
        /// </summary>
        [DataMember]
        public List<OperationDTO> Operations { get; set; }
        
        [DataMember]
        [ProjectionMap]
        public String Title { get; set; }

        [DataMember]
        public ScopeDTO Scope { get; set; }
    }
}
