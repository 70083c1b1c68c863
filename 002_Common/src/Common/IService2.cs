/*
 * WCF contract that reads entities as DTOContainer lists by id array, condition string, abstract
 * list or object graph, and applies a PersistencePakage of updates; each call carries a
 * ServiceContext.
 */
using System;
using System.ServiceModel;
using Common.DTO;
using EnterpriseFramework.Entity.Common.Base;
using WcfUtils;

namespace Common
{
    [ServiceContract(Namespace = "http://services.example/samples/2008/01")]
    public interface IService2 : IDisposable
    {
        /// <summary>
        /// WCF needs a unique name for each operation, so the GetList and GetContainerList
        /// overloads differ through their Name values.
        /// </summary>
        [OperationContract(Name = "ListswithCondition")]
        DTOContainer GetContainerList(string Condition, ServiceContext context);

        /// <summary>
        /// Passed by ref so the service's changes to the package return to the caller; a caller's
        /// transaction may flow in.
        /// </summary>
        [OperationContract]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        [FaultContract(typeof(UpdateFault))]
        [FaultContract(typeof(FaultMessage))]
        void UpdatePackage(ref PersistencePakage UpdatePackage, ServiceContext context);

        [OperationContract(Name = "Listwithid")]
        DTOContainer GetList(long[] p, ServiceContext context);

        [OperationContract(Name = "ListwithCondition")]
        DTOContainer GetList(string Condition, ServiceContext context);

        [OperationContract(Name = "Listswithid")]
        DTOContainer GetContainerList(long[] p, ServiceContext context);

        [OperationContract]
        DTOContainer GetAbstractList(ServiceContext context);

        [OperationContract(Name = "BaseGetEntity")]
        DTOContainer GetEntity(string condition, ObjectGraphDesc g, ServiceContext context);
    }
}
