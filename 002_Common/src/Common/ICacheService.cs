/*
 * WCF contract returning a DTOContainer list for a condition and a CRC string.
 */
using System.ServiceModel;
using Common.DTO;
using WcfUtils;

namespace Common
{
    [ServiceContract]
    public interface ICacheService
    {
        [OperationContract]
        DTOContainer GetListWithCRC(string condition, string CRC, ServiceContext context);
    }
}
