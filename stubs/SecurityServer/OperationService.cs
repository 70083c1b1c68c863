// Stand-in for the server's implementation of Common.sec.IOperationService (not in this code): the
// operations of resources.
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace SecurityServer
{
    class OperationService : StandInService, IOperationService
    {
        public OperationDTO Read(OperationDTO operationDTO, ServiceContext context) => Do(() => Find(operationDTO));

        static OperationDTO Find(OperationDTO operationDTO)
        {
            var found = S.ResourceMembers.OfType<OperationDTO>().FirstOrDefault(o => operationDTO.ID != 0 ? o.ID == operationDTO.ID
                : o.ResourceID == operationDTO.ResourceID && (o.Signature == operationDTO.Signature || operationDTO.Signature == null && o.Name == operationDTO.Name));
            if (found == null) throw new FaultException("No operation " + (operationDTO.Name ?? operationDTO.ID.ToString()));
            return found;
        }

        public OperationContainer List(ServiceContext context) =>
            Do(() => new OperationContainer { OperationDTOLst = S.ResourceMembers.OfType<OperationDTO>().ToList() });

        public OperationContainer ListByResource(ResourceDTO resourceDTO, ServiceContext context) =>
            Do(() => new OperationContainer { OperationDTOLst = S.ResourceMembers.OfType<OperationDTO>().Where(o => o.ResourceID == resourceDTO.ID).ToList() });

        public int Create(OperationDTO operationDTO, ServiceContext context) => Do(() =>
        {
            if (!S.Resources.Any(r => r.ID == operationDTO.ResourceID))
                throw new FaultException("No resource " + operationDTO.ResourceID);
            operationDTO.ID = S.NextId();
            S.ResourceMembers.Add(operationDTO);
            return operationDTO.ID;
        });

        public void Delete(OperationContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var operation in container.OperationDTOLst)
            {
                S.ResourceMembers.RemoveAll(m => m.ID == operation.ID);
                foreach (var task in S.ResourceMembers.OfType<TaskDTO>())
                    task.Operations.RemoveAll(o => o.ID == operation.ID);
                S.Permissions.RemoveAll(p => p.Member != null && p.Member.ID == operation.ID);
            }
        });

        public void Update(ServiceContext context, OperationDTO operationDTO, params string[] properties) => Do(() =>
            Store.Copy(operationDTO, Find(operationDTO), properties));
    }
}
