/*
 * Declares the WCF service contracts used for eventing: a one-way cancel notice, a catch-all
 * operation that receives raw messages, and a subscription manager for subscribe, get-status,
 * renew and unsubscribe requests.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification
{
    /// <summary>
    /// The cancel operation is one-way, so the caller gets no reply message and no fault back.
    /// </summary>
    [ServiceContract]
    public interface INotificationCancelOperation
    {
        [OperationContract(Action = "CancelSubscription", IsOneWay = true)]
        void CancelSubscription(Uri code, string topic, string reason, string culturename);
    }

    [ServiceContract]    
    public interface INotificationFireOperation
    {
        /// <summary>
        /// Action and ReplyAction of * make this operation receive every message whose action
        /// matches no other operation, delivered unparsed as a Message.
        /// </summary>
        [OperationContract(Action = "*", ReplyAction = "*")]
        void FireSubscription(Message message);
    }

    /// <summary>
    /// Send Request to service that supports the following operation in spec. 
    /// Like WseSubscribe, WseGetStatus, WseRenew, and WseUnsbscribe messages.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/eventing")]
    [XmlSerializerFormat(Style = OperationFormatStyle.Document)]
    public interface ISubscriptionManager
    {
        /// <summary>
        /// Each operation maps to the WS-Eventing action URI under the contract namespace and
        /// serializes with XmlSerializer in document style. A caller's transaction may flow in but
        /// is not required. Subscribe may also return typed faults whose detail is
        /// SupportedDeliveryMode or SupportedDialect.
        /// </summary>
        [XmlSerializerFormat(Style = OperationFormatStyle.Document)]
        [OperationContract(Action = "http://schemas.xmlsoap.org/ws/2004/08/eventing/Subscribe", ReplyAction = "http://schemas.xmlsoap.org/ws/2004/08/eventing/SubscribeResponse")]        
        [FaultContract(typeof(SupportedDeliveryMode))]
        [FaultContract(typeof(SupportedDialect))]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        SubscribeResponse Subscribe(SubscribeRequest request);

        [XmlSerializerFormat(Style = OperationFormatStyle.Document)]
        [OperationContract(Action = "http://schemas.xmlsoap.org/ws/2004/08/eventing/GetStatus", ReplyAction = "http://schemas.xmlsoap.org/ws/2004/08/eventing/GetStatusResponse")]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        StatusResponse GetStatus(StatusRequest request);

        [XmlSerializerFormat(Style = OperationFormatStyle.Document)]
        [OperationContract(Action = "http://schemas.xmlsoap.org/ws/2004/08/eventing/Renew", ReplyAction = "http://schemas.xmlsoap.org/ws/2004/08/eventing/RenewResponse")]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        RenewResponse Renew(RenewRequest request);

        [XmlSerializerFormat(Style = OperationFormatStyle.Document)]
        [OperationContract(Action = "http://schemas.xmlsoap.org/ws/2004/08/eventing/Unsubscribe", ReplyAction = "http://schemas.xmlsoap.org/ws/2004/08/eventing/UnsubscribeResponse")]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        UnsubscribeResponse Unsubscribe(UnsubscribeRequest request);
    }
}
