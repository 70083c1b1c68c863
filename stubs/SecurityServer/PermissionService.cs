// Stand-in for the server's implementation of Common.sec.IPermissionService (not in this code):
// permissions of actors on operations or tasks within a scope (and office), listed by their
// parts, and the flattened results of a user's permissions through its groups and roles.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace SecurityServer
{
    class PermissionService : StandInService, IPermissionService
    {
        public PermissionContainer ListWithCondition(ActorDTO actorDTO, ApplicationDTO applicationDTO, ServiceContext context) => Do(() =>
        {
            var actor = S.IdOf(actorDTO);
            var application = S.FindApplication(applicationDTO);
            return Where(p => p.Actor.ID == actor && application != null && ApplicationOf(p) == application.ID);
        });

        public PermissionContainer List(ServiceContext context) => Do(() => Where(p => true));

        public PermissionContainer ListByActor(ActorDTO actorDTO, ServiceContext context) => Do(() =>
        {
            var actor = S.IdOf(actorDTO);
            return Where(p => p.Actor.ID == actor);
        });

        public PermissionContainer ListByOffice(OfficeDTO officeDTO, ServiceContext context) => Do(() => Where(p => p.OfficeId == officeDTO.OfficeID));

        public PermissionContainer ListByOperation(OperationDTO operationDTO, ServiceContext context) => Do(() =>
            Where(p => S.OperationsOf(p.Member).Any(o => o.ID == operationDTO.ID)));

        public PermissionContainer ListByScope(ScopeDTO scopeDTO, ServiceContext context) => Do(() =>
        {
            var scope = S.FindScope(scopeDTO);
            return Where(p => scope != null && p.Scope.ID == scope.ID);
        });

        static PermissionContainer Where(Func<PermissionDTO, bool> condition)
        {
            return new PermissionContainer { PermissionDTOLst = S.Permissions.Where(condition).ToList() };
        }

        static int ApplicationOf(PermissionDTO permission)
        {
            return permission.Application != null ? permission.Application.ID : permission.Scope.ApplicationID;
        }

        /// <summary>
        /// Stores the permission with its parts as the store holds them (found by their IDs or
        /// names), its application being its scope's when not given.
        /// </summary>
        public PermissionDTO CreatePermission(PermissionDTO permmissionDTO, ServiceContext context) => Do(() =>
        {
            var permission = permmissionDTO;
            permission.Actor = S.Find(permission.Actor);
            permission.Member = S.FindMember(permission.Member);
            permission.Scope = S.FindScope(permission.Scope);
            if (permission.Actor == null || permission.Member == null || permission.Scope == null)
                throw new FaultException("The permission's actor, member and scope must exist");
            permission.Application = S.Applications.FirstOrDefault(a => a.ID == permission.Scope.ApplicationID);
            var operation = permission.Member as OperationDTO;
            permission.Resource = operation == null ? null : S.Resources.FirstOrDefault(r => r.ID == operation.ResourceID);
            permission.Rule = permission.Rule == null ? null : RuleService.Find(permission.Rule);
            permission.PermissionID = S.NextId();
            S.Permissions.Add(permission);
            return permission;
        });

        public void ChangePermissionAccess(PermissionContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var change in container.PermissionDTOLst)
            {
                var permission = Find(change);
                permission.Access = change.Access;
                permission.Rule = change.Rule == null ? null : RuleService.Find(change.Rule);
            }
        });

        public void DeletePermission(PermissionContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var permission in container.PermissionDTOLst.Select(Find).ToList())
                S.Permissions.Remove(permission);
        });

        static PermissionDTO Find(PermissionDTO permissionDTO)
        {
            var found = S.Permissions.FirstOrDefault(p => p.PermissionID == permissionDTO.PermissionID);
            if (found == null) throw new FaultException("No permission " + permissionDTO.PermissionID);
            return found;
        }

        public PermissionResultContainer CheckPermission(long officeId, Guid[] actorIds, string scopeName, ApplicationDTO applicationDTO, ResourceContainer resourceContainer, OperationContainer operationContainer, ServiceContext context)
        {
            throw new NotSupportedException();
        }

        public PermissionResultContainer GetHierarchyPermissionOfActor(UserDTO userDTO, ServiceContext context) =>
            Do(() => new PermissionResultContainer { PermissionResultDTOLst = ResultsOf(userDTO) });

        static List<PermissionResultDTO> ResultsOf(UserDTO userDTO)
        {
            var user = S.IdOf(userDTO);
            if (user == Guid.Empty) throw new FaultException("No user " + (userDTO == null ? null : userDTO.QualifiedName));
            return S.Results(S.ActorsInHierarchy(user));
        }

        public bool GetResourcePermission(UserDTO user, long applicationId, string resourceName, ServiceContext context)
        {
            // This is also unsupported here: every call throws NotSupportedException instead of
            // returning the bool the interface declares.
            throw new NotSupportedException();
        }

        public List<PermissionResultDTO> GetResourcePermissionResults(UserDTO user, ServiceContext context) => Do(() => ResultsOf(user));

        /// <summary>
        /// The user's results within one office, application and scope, on the named resources and
        /// operations (an operation named by its name or its signature).
        /// </summary>
        public PermissionResultContainer GetResourcePermissionResult(UserDTO user, long officeId, int applicationId, string scopeName, IList<string> resourceNames, IList<string> operationNames, ServiceContext context) => Do(() =>
            new PermissionResultContainer
            {
                PermissionResultDTOLst = ResultsOf(user).Where(r => r.OfficeId == officeId && r.AppliacationId == applicationId && r.ScopeName == scopeName
                    && resourceNames.Contains(r.ResourceName) && (operationNames.Contains(r.OperationName) || operationNames.Contains(r.OperationSignature))).ToList()
            });
    }
}
