/*
 * Duplex WCF contract for chat, with callbacks delivered through IChatCallback. Join, Leave, Say,
 * Whisper and ExitPerson are one-way, so senders do not wait. GetPersonList and existUser are
 * request-reply calls. Unlike the security services, it does not inherit Common.IService2.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;

namespace Common.sec
{
    [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01",
        CallbackContract = typeof(IChatCallback))]
    public interface IChatService : IDisposable
    {
        [OperationContract(IsOneWay = true)]
        void Join(Person name);
        [OperationContract(IsOneWay = true)]
        void Leave(Person person);
        [OperationContract(IsOneWay = true)]
        void Say(Person from, string msg);
        [OperationContract(IsOneWay = true)]
        void Whisper(Person from, string to, string msg);

        [OperationContract]
        Person[] GetPersonList();
        [OperationContract(IsOneWay = true)]
        void ExitPerson(Person person);

        /// <summary>
        /// C# callers that omit addr compile in an empty string for it.
        /// </summary>
        [OperationContract]
        bool existUser(string userName,string addr="");
    }

    
}
