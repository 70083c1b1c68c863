// Stand-in for the server's implementation of Common.sec.ITaskService (not in this code): tasks of
// a scope and the operations each task groups.
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace SecurityServer
{
    class TaskService : StandInService, ITaskService
    {
        public int Create(TaskDTO taskDTO, ServiceContext context) => Do(() =>
        {
            var scope = S.FindScope(taskDTO.Scope);
            if (scope == null) throw new FaultException("No scope for the task " + taskDTO.Name);
            taskDTO.Scope = scope;
            taskDTO.Operations = (taskDTO.Operations ?? new List<OperationDTO>()).Select(Operation).ToList();
            taskDTO.ID = S.NextId();
            S.ResourceMembers.Add(taskDTO);
            return taskDTO.ID;
        });

        static OperationDTO Operation(OperationDTO operationDTO)
        {
            var found = S.ResourceMembers.OfType<OperationDTO>().FirstOrDefault(o => o.ID == operationDTO.ID);
            if (found == null) throw new FaultException("No operation " + operationDTO.ID);
            return found;
        }

        static TaskDTO Find(TaskDTO taskDTO)
        {
            var found = S.ResourceMembers.OfType<TaskDTO>().FirstOrDefault(t => taskDTO.ID != 0 ? t.ID == taskDTO.ID
                : t.Name == taskDTO.Name && (taskDTO.Scope == null || S.FindScope(taskDTO.Scope) == t.Scope));
            if (found == null) throw new FaultException("No task " + (taskDTO.Name ?? taskDTO.ID.ToString()));
            return found;
        }

        public void Delete(TaskContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var task in container.TaskDTOLst.Select(Find).ToList())
            {
                S.ResourceMembers.Remove(task);
                S.Permissions.RemoveAll(p => p.Member != null && p.Member.ID == task.ID);
            }
        });

        public OperationContainer ListOperations(TaskDTO taskDTO, ServiceContext context) =>
            Do(() => new OperationContainer { OperationDTOLst = Find(taskDTO).Operations.ToList() });

        public void Update(ServiceContext context, TaskDTO taskDTO, params string[] properties) => Do(() =>
        {
            var found = Find(taskDTO);
            Store.Copy(taskDTO, found, properties);
            found.Scope = S.FindScope(found.Scope) ?? found.Scope;
            found.Operations = found.Operations.Select(Operation).ToList();
        });

        public TaskDTO Read(TaskDTO taskDTO, ServiceContext context) => Do(() => Find(taskDTO));

        public void ManageTaskWithOperations(bool IsAssign, TaskDTO taskDTO, OperationContainer OperationContainer, ServiceContext context) => Do(() =>
        {
            var task = Find(taskDTO);
            foreach (var operation in OperationContainer.OperationDTOLst.Select(Operation))
            {
                task.Operations.Remove(operation);
                if (IsAssign) task.Operations.Add(operation);
            }
        });
    }
}
