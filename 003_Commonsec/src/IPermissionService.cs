/*
 * WCF contract for permissions, grouped into three kinds of member. Listing members return
 * everything, or filter by actor, office, operation, scope, or by an actor together with an
 * application. Changing members create one permission and returns the stored DTO, or take a
 * PermissionContainer to change access for many permissions or delete many at once. Checking
 * members return a PermissionResultContainer, a list of PermissionResultDTO, or a single bool. No
 * operation declares transaction flow or a fault contract, unlike the data-changing members of
 * IActorService.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;
using EnterpriseFramework.Security.Common;
using System.Collections.Generic;

namespace Common.sec
{
    [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
    public interface IPermissionService : Common.IService2, IDisposable
    {
        [OperationContract]
        PermissionContainer ListWithCondition(ActorDTO actorDTO, ApplicationDTO applicationDTO, ServiceContext context);
        [OperationContract]
        PermissionContainer List(ServiceContext context);
        [OperationContract]
        PermissionContainer ListByActor(ActorDTO actorDTO, ServiceContext context);
        [OperationContract]
        PermissionContainer ListByOffice(OfficeDTO officeDTO, ServiceContext context);
        [OperationContract]
        PermissionContainer ListByOperation(OperationDTO operationDTO, ServiceContext context);
        [OperationContract]
        PermissionContainer ListByScope(ScopeDTO scopeDTO, ServiceContext context);
        [OperationContract]
        PermissionDTO CreatePermission(PermissionDTO permmissionDTO, ServiceContext context);
        [OperationContract]
        void ChangePermissionAccess(PermissionContainer container, ServiceContext context);
        [OperationContract]
        void DeletePermission(PermissionContainer container, ServiceContext context);
        /// <summary>
        /// Identifies the office by a long id and the actors by an array of Guids, so several
        /// actors are checked in one call. The scope is given by name, the application as a DTO,
        /// and the resources and operations as containers.
        /// </summary>
        [OperationContract]
        PermissionResultContainer CheckPermission(
        long officeId,
        Guid[] actorIds,
        string scopeName,
        ApplicationDTO applicationDTO,
        ResourceContainer resourceContainer,
        OperationContainer operationContainer,
        ServiceContext context
        );

        [OperationContract]
        PermissionResultContainer GetHierarchyPermissionOfActor(UserDTO userDTO, ServiceContext context);

        /// <summary>
        /// Answers with a single bool for one user, one application given by a long id, and one
        /// resource given by name.
        /// </summary>
        [OperationContract]
        bool GetResourcePermission(UserDTO user, long applicationId, string resourceName, ServiceContext context);

        [OperationContract]
        List<PermissionResultDTO> GetResourcePermissionResults(UserDTO user, ServiceContext context);

        /// <summary>
        /// Passes resources and operations by name as lists of strings instead of containers. The
        /// application id is an int here, while GetResourcePermission takes a long.
        /// </summary>
        [OperationContract]
        PermissionResultContainer GetResourcePermissionResult(UserDTO user, long officeId, int applicationId, string scopeName, IList<string> resourceNames, IList<string> operationNames, ServiceContext context);

    }

}
