/*
 * Untyped request-reply contract: Action and ReplyAction "*" carry any message, and Write waits
 * for the reply.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace EnterpriseFramework.Notification
{
    [ServiceContract]
    public interface IUniversalRequestReply
    {
        [OperationContract(IsOneWay = false, 
            Action = "*", ReplyAction = "*")]
        void Write(Message message);
    }
}
