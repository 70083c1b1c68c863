/*
 * Carries a rule as a data contract projected from the Condition entity. Its text sits in Content,
 * with short integer codes for type and operator.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using Common.sec.SecurityRepository;

namespace Common.sec.DTO
{
    [DataContract]
    public class RuleDTO
    {
        /// <summary>
        /// The key is a Guid, mapped from ConditionID in the Conditions set, unlike the int or long
        /// keys of the other DTOs.
        /// </summary>
        [DataMember]
        [ProjectionMap("ConditionID")]
        [EntityKey(Container = "SecurityRepositoryContainer.Conditions", ReferenceEntityType = typeof(Condition), KeyName = "ConditionID")]
        public Guid ID { get; set; }

        [DataMember]
        [ProjectionMap]
        public String Name { get; set; }
        
        [DataMember]
        [ProjectionMap]
        public String Description { get; set; }

        [DataMember]
        [ProjectionMap]
        public String Version { get; set; }

        [DataMember]
        [ProjectionMap]
        public String Content { get; set; }

        [DataMember]
        [ProjectionMap]
        public Int16 Type { get; set; }

        [DataMember]
        [ProjectionMap]
        public Int16 Operator { get; set; }
    }
}
