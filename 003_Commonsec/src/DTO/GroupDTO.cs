/*
 * Adds no members to ActorDTO; it only ties the actor's projection to the Group entity.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using Common.sec.SecurityRepository;

namespace Common.sec.DTO
{
    [DataContract]
    [ProjectionMap(typeof(Group))]
    public class GroupDTO : ActorDTO
    {
    }
}
