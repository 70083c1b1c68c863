/*
 * A WCF contract that offers the checksum-based list fetch both as a blocking call and as a
 * Begin/End asynchronous pair, and that can be disposed.
 */
using System;
using Common;
using System.ServiceModel;
using Common.DTO;
using WcfUtils;
namespace EnterpriseFramework.Client.ServiceProvider
{
    [ServiceContract]
    public interface IAsyncCacheService : IDisposable
    {
        [OperationContract(
            Action = "http://tempuri.org/ICacheService/GetListWithCRC",
             ReplyAction = "http://tempuri.org/ICacheService/GetListWithCRCResponse")]
        DTOContainer GetListWithCRC(string condition, string CRC, ServiceContext context);

        /// <summary>
        /// Uses the same Action and ReplyAction as the blocking form, so both bind to one wire
        /// operation; EndGetListWithCRC finishes the call from the returned IAsyncResult.
        /// </summary>
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ICacheService/GetListWithCRC",
             ReplyAction = "http://tempuri.org/ICacheService/GetListWithCRCResponse")]
        IAsyncResult BeginGetListWithCRC(string condition, string CRC, ServiceContext context, AsyncCallback callback, object asyncState);
        DTOContainer EndGetListWithCRC(IAsyncResult result);
    }
}
