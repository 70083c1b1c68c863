/*
 * Carries an application scope as a data contract and reports whether it is the default scope by
 * comparing its qualified name with a fixed constant.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using Common.sec.SecurityRepository;

namespace Common.sec.DTO
{
    [DataContract]
    public class ScopeDTO
    {
        /// <summary>
        /// The name that marks an application's default scope; RoleDTO starts its ScopeName with
        /// the same text.
        /// </summary>
        public const String DefaultApplicationScope = "Default";
        [DataMember]
        [ProjectionMap("ScopeID")]
        [EntityKey(Container = "SecurityRepositoryContainer.Scopes", KeyName = "ScopeID", ReferenceEntityType = typeof(Scope))]
        public int ID { get; set; }

        [DataMember]
        [EntityRef(Container = "SecurityRepositoryContainer.Applications", ReferenceEntityType = typeof(Application))]
        public int ApplicationID { get; set; }
        
       [DataMember]
        [ProjectionMap]
        public String Title { get; set; }

        [DataMember]
        [ProjectionMap]
        public String Description { get; set; }

        [DataMember]
        [ProjectionMap]
        public String QualifiedName { get; set; }

        [DataMember]
        public Boolean IsDefault
        {
            get
            {
                // The comparison is ordinal and case-sensitive: QualifiedName "Default" gives
                // true, while "default" or null gives false.
                return QualifiedName != null && QualifiedName == DefaultApplicationScope ;
            }
            // The setter ignores its value, so a deserialized IsDefault never overrides what
            // QualifiedName yields.
            set
            {
            }
        }
    }
}
