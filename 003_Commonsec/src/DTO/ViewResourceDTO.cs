/*
 * Resource DTO for views, filled by projection from the repository View entity; it adds
 * InstanceIdentifier, which is serialized and change-tracked on top of the inherited ResourceDTO
 * fields.
 */
using System.Runtime.Serialization;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Entity.ChangeTracker;

namespace Common.sec.DTO
{
    [DataContract]
    [ProjectionMap(typeof(Common.sec.SecurityRepository.View))]
    public class ViewResourceDTO : ResourceDTO
    {
        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack]
        public string InstanceIdentifier { get; set; }
    }
}
