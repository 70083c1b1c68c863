/*
 * Manages tasks and the operations under them: create, delete, update and read tasks, list a
 * task's operations, and assign or release operations.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    public interface ITaskManager
    {
        void Create(Task task);
        void Delete(params Task[] tasks);
        Operation[] ListOperations(Task taskIdOrInfo);
        void Update(Task taskIdOrInfo, params string[] properties);
        void Read(Task taskIdOrInfo);

        /// <summary>
        /// With params, a caller that passes no operations gets an empty array, not null.
        /// </summary>
        void Manage(ManagerAction action, Task taskId, params Operation[] operationsIdOrInfo);
    }
}
