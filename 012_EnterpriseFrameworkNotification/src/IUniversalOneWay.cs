/*
 * Untyped one-way contract: Action "*" lets any message go through Write, and no reply is awaited.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace EnterpriseFramework.Notification
{
    [ServiceContract]
    public interface IUniversalOneWay
    {
        [OperationContract(IsOneWay = true, Action = "*")]
        void Write(Message message);
    }
}
