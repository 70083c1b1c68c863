/*
 * WCF contract for tasks: create (returns an int), delete a container, list a task's operations,
 * update, read, and link operations to a task. The link call passes operations in an
 * OperationContainer and takes an IsAssign flag, like the Manage operations of the actor and role
 * services.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;

namespace Common.sec
{
        [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
        public interface ITaskService : Common.IService2, IDisposable
        {
            [OperationContract]
            int Create(TaskDTO taskDTO, ServiceContext context);
            [OperationContract]
            void Delete(Common.sec.DTO.TaskContainer container, ServiceContext context);

            [OperationContract]
            OperationContainer ListOperations(TaskDTO taskDTO, ServiceContext context);

            [OperationContract]
            void Update(ServiceContext context, TaskDTO taskDTO, params string[] properties);

            [OperationContract]
            TaskDTO Read(TaskDTO taskDTO, ServiceContext context);

            [OperationContract]
            void ManageTaskWithOperations(bool IsAssign, TaskDTO taskDTO, OperationContainer OperationContainer, ServiceContext context);

        }


    
}
