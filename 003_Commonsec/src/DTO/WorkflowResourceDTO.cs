/*
 * Resource DTO for workflows, filled by projection from the repository Workflow entity; it adds a
 * Version string that is serialized as a data member and change-tracked alongside the inherited
 * ResourceDTO fields.
 */
using System.Runtime.Serialization;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Entity.Common;
using Common.sec.SecurityRepository;
using EnterpriseFramework.Entity.ChangeTracker;

namespace Common.sec.DTO
{
    [DataContract]
    [ProjectionMap(typeof(Common.sec.SecurityRepository.Workflow))]
    public class WorkflowResourceDTO : ResourceDTO
    {
        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack]
        public string Version { get; set; }
    }
}
