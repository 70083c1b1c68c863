using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Common;
using Common.DTO;
using WcfUtils;

namespace Security.Samples
{
    [DataContract]
    public class ItemDTO
    {
        [DataMember] public long Id { get; set; }
        [DataMember] public string Name { get; set; }
    }

    [DataContract]
    public class ItemContainer : DTOContainer
    {
        [DataMember] public List<ItemDTO> ItemDTOLst { get; set; }
    }

    /// <summary>A list service of the kind the client cache calls: ICacheService and one named list.</summary>
    [ServiceContract]
    public interface IItemCacheService : ICacheService
    {
        [OperationContract]
        DTOContainer GetFirstItem(string crc, ServiceContext context);
    }
}
