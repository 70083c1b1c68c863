/*
 * Data-contract subclass of DTOContainer that adds no members of its own.
 */
using System.Runtime.Serialization;
using Common.DTO;

namespace EnterpriseFramework.BaseArchitect.DDD.SL.Common.DTO
{
    [DataContract]
    public class DTOContainerDM : DTOContainer
    {
    }
}
