/*
 * Extends ScopeDTO with an owner, a delegator, a date and an optional expiry. These four lack
 * DataMember, so DataContractSerializer leaves them out and only the inherited members travel.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using Common.sec.SecurityRepository;

namespace Common.sec.DTO
{
    [Serializable]
    [DataContract]
    public class ScopeBehalfDTO : ScopeDTO
    {
        [ProjectionMap]
        public ActorDTO Owner { get; set; }
        [ProjectionMap]
        public ActorDTO Delegator { get; set; }
        [ProjectionMap]
        public DateTime Date { get; set; }
        [ProjectionMap]
        public DateTime? ValidTo { get; set; }
    }
}
