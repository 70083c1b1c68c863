/*
 * Manages tasks and their operations on the client: arguments are checked, validated through
 * Repository.Instance validators, mapped to DTOs and sent to ITaskService through ServiceProvider.
 * Create and Read write service results back into the caller's Task.
 */
using EnterpriseFramework.Security.Common.Data;

using EnterpriseFramework.Security.Management.Validator;
using Common.sec;
using Common.sec.DTO;
using EnterpriseFramework.Client.ServiceProvider;


namespace EnterpriseFramework.Security.Management
{
    internal class TaskManagerImpl : ManagerBase, ITaskManager
    {
        #region ITaskManager Members

        /// <summary>
        /// The int returned by the service's Create overwrites task.ID after the call, so the
        /// caller's object carries the new ID afterwards.
        /// </summary>
        public void Create(Task task)
        {
            FailNullOrEmptyArgument(task);
            task.Accept(Repository.Instance.CreationValidator);
            task.ID = ServiceProvider.AnonymousCallWithResult<ITaskService,int>("Create", new object[] { MapSecurityDataType.Map(task) });
        }

        /// <summary>
        /// Each task is checked with ReadValidator before all tasks go to the service together as
        /// one container.
        /// </summary>
        public void Delete(params Task[] tasks)
        {
            FailNullOrEmptyArgument(tasks);
            foreach (Task task in tasks)
            {
                task.Accept(Repository.Instance.ReadValidator);
            }

            ServiceProvider.AnonymousCall<ITaskService>("Delete", new object[] { MapSecurityDataType.GetContainerFromArray(tasks) });
        }

        /// <summary>
        /// Operations are returned straight from the service container.
        /// </summary>
        public Operation[] ListOperations(Task taskIdOrInfo)
        {
            FailNullOrEmptyArgument(taskIdOrInfo);
            taskIdOrInfo.Accept(Repository.Instance.ReadValidator);
            return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<ITaskService, OperationContainer>("ListOperations", new object[] { MapSecurityDataType.Map(taskIdOrInfo) }));
        }

        /// <summary>
        /// Runs ReadValidator and then UpdateValidator on the same task before the mapped task and
        /// the properties array are sent.
        /// </summary>
        public void Update(Task taskIdOrInfo, params string[] properties)
        {
            FailNullOrEmptyArgument(taskIdOrInfo, properties);
            taskIdOrInfo.Accept(Repository.Instance.ReadValidator);
            taskIdOrInfo.Accept(Repository.Instance.UpdateValidator);
            ServiceProvider.AnonymousCallWithParams<ITaskService>("Update", new object[] { MapSecurityDataType.Map(taskIdOrInfo), properties });
        }

        /// <summary>
        /// Both ReadValidator and UpdateValidator must pass before the service is called; the
        /// result then replaces ID, Name, Description, Title, Scope and the operations list.
        /// </summary>
        public void Read(Task taskIdOrInfo)
        {
            FailNullOrEmptyArgument(taskIdOrInfo);
            taskIdOrInfo.Accept(Repository.Instance.ReadValidator);
            taskIdOrInfo.Accept(Repository.Instance.UpdateValidator);
            // The result is written into the caller's Task.
            var read = MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<ITaskService, TaskDTO>("Read", new object[] { MapSecurityDataType.Map(taskIdOrInfo) }));
            taskIdOrInfo.ID = read.ID;
            taskIdOrInfo.Name = read.Name;
            taskIdOrInfo.Description = read.Description;
            taskIdOrInfo.Title = read.Title;
            taskIdOrInfo.Scope = read.Scope;
            taskIdOrInfo.SetOperations(read.GetOperations());
        }

        /// <summary>
        /// The task and every operation pass ReadValidator before the single
        /// ManageTaskWithOperations call, which receives the operations as one container.
        /// </summary>
        public void Manage(ManagerAction action, Task taskIdOrInfo, params Operation[] operationsIdOrInfo)
        {
            FailNullOrEmptyArgument(taskIdOrInfo, operationsIdOrInfo);

            taskIdOrInfo.Accept(Repository.Instance.ReadValidator);
            foreach (Operation operation in operationsIdOrInfo)
                operation.Accept(Repository.Instance.ReadValidator);
            // Assign sends true. Every other action sends false, which makes the service handle it
            // as the alternative case to assigning.
            if (action == ManagerAction.Assign)
                ServiceProvider.AnonymousCall<ITaskService>("ManageTaskWithOperations", new object[] { true, MapSecurityDataType.Map(taskIdOrInfo), MapSecurityDataType.GetContainerFromArray(operationsIdOrInfo) });
            else
                ServiceProvider.AnonymousCall<ITaskService>("ManageTaskWithOperations", new object[] { false, MapSecurityDataType.Map(taskIdOrInfo), MapSecurityDataType.GetContainerFromArray(operationsIdOrInfo) });
        }
        #endregion
    }
}
