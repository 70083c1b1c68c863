/*
 * Extends ResourceDTO with a nullable parent ID, projected from the Usecase entity; null means no
 * parent ID is set.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Entity.ChangeTracker;
using Common.sec.SecurityRepository;

namespace Common.sec.DTO
{
    [DataContract]
    [ProjectionMap(typeof(Usecase))]
    public class UsecaseResourceDTO : ResourceDTO
    {
        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack]
        public int? ParentId { get; set; }
    }
}
