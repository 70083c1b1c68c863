/*
 * Client-side manager for operations that forwards list, create, read, update and delete requests
 * to IOperationService through ServiceProvider, mapping Operation objects to and from DTOs with
 * MapSecurityDataType. Unlike the application manager it keeps no cache. Methods that take an
 * operation or resource check it for null or empty and run a repository validator before the
 * service call.
 */
using EnterpriseFramework.Client.ServiceProvider;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management;
using Common.sec;
using Common.sec.DTO;

namespace EnterpriseFramework.Security.Management
{
    internal class OperationManagerImpl : ManagerBase, IOperationManager
    {
        public Operation[] List()
        {
            return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IOperationService, OperationContainer>("List"));
        }

        public Operation[] List(Resource resourceIdOrInfo)
        {
            FailNullOrEmptyArgument(resourceIdOrInfo);
            // The resource is validated with the read validator before its operations are listed
            // through ListByResource.
            resourceIdOrInfo.Accept(Repository.Instance.ReadValidator);
            return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IOperationService, OperationContainer>("ListByResource", MapSecurityDataType.Map(resourceIdOrInfo)));
        }

        public void Create(params Operation[] operations)
        {
            FailNullOrEmptyArgument(operations);
            // Each operation gets its own validation and Create call, so a failure partway through
            // leaves the earlier operations created, with their IDs already set.
            foreach (Operation op in operations)
            {
                op.Accept(Repository.Instance.CreationValidator);
                int nextId = ServiceProvider.AnonymousCallWithResult<IOperationService, int>("Create", MapSecurityDataType.Map(op));
                // The ID returned by the service is written back into the caller's Operation.
                op.ID = nextId;
            }
        }

        public void Delete(params Operation[] operations)
        {
            FailNullOrEmptyArgument(operations);
            // Every operation is checked with the read validator before one batched Delete call.
            foreach (Operation op in operations)
                op.Accept(Repository.Instance.ReadValidator);
            ServiceProvider.AnonymousCall<IOperationService>("Delete", MapSecurityDataType.GetContainerFromArray(operations));
        }

        public void Update(Operation operation, params string[] properties)
        {
            FailNullOrEmptyArgument(operation, properties);
            operation.Accept(Repository.Instance.UpdateValidator);
            // The property names are sent along with the mapped operation.
            ServiceProvider.AnonymousCallWithParams<IOperationService>("Update", MapSecurityDataType.Map(operation), properties);
        }

        /// <summary>
        /// Like RuleManagerImpl.Read, the fetched data is written into the caller's Operation.
        /// </summary>
        public void Read(Operation operationIdOrInfo)
        {
            FailNullOrEmptyArgument(operationIdOrInfo);
            operationIdOrInfo.Accept(Repository.Instance.ReadValidator);
            var read = MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<IOperationService, OperationDTO>("Read", MapSecurityDataType.Map(operationIdOrInfo)));
            // Every reference the caller holds to this Operation sees the six copied values: ID,
            // Name, Description, Signature, Type and ResourceID.
            operationIdOrInfo.ID = read.ID;
            operationIdOrInfo.Name = read.Name;
            operationIdOrInfo.Description = read.Description;
            operationIdOrInfo.Signature = read.Signature;
            operationIdOrInfo.Type = read.Type;
            operationIdOrInfo.ResourceID = read.ResourceID;
        }
    }
}
