/*
 * Callback contract through which the chat service pushes events to a connected client. Every
 * operation is one-way, so the service does not wait for a reply, and a client error is not
 * reported back to the service.
 */
using System.ServiceModel;
using Common.sec.DTO;

namespace Common.sec
{
    public interface IChatCallback
    {
        [OperationContract(IsOneWay = true)]
        void Receive(Person sender, string message);
        [OperationContract(IsOneWay = true)]
        void ReceiveWhisper(Person sender, string message);
        [OperationContract(IsOneWay = true)]
        void UserEnter(Person person);
        [OperationContract(IsOneWay = true)]
        void UserLeave(Person person);
        [OperationContract(IsOneWay = true)]
        void ForceLeave();
         
    }

}
