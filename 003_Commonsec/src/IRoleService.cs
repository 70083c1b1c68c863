/*
 * WCF contract for roles: create, delete, update and read them, link roles with actors in both
 * directions, list the actors of a role, and walk the role hierarchy. Hierarchy lookups return
 * Guid ids, direct parents of an actor, direct children of a role, or roles of an actor limited to
 * a given id list. No operation declares transaction flow, unlike IActorService.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;




namespace Common.sec
{
    [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
        public interface IRoleService : Common.IService2, IDisposable
        {
            [OperationContract]
            void Create(RoleDTO roleDTO, ServiceContext context);

            /// <summary>
            /// Deletes through an ActorContainer rather than a RoleContainer, the same container
            /// type IActorService.Delete takes.
            /// </summary>
            [OperationContract]
            void Delete(Common.sec.DTO.ActorContainer container, ServiceContext context);

            [OperationContract]
            void Update(ServiceContext context, RoleDTO roleDTO, params string[] properties);

            [OperationContract]
            RoleDTO Read(RoleDTO roleDTO, ServiceContext context);

            [OperationContract]
            void ManageActorWithRoles(bool IsAssign, ActorDTO actorDTO, ActorContainer roleContainer, ServiceContext context);

            [OperationContract]
            void ManageRoleWithActors(bool IsAssign, RoleDTO roleDTO, ActorContainer actorContainer, ServiceContext context);

            [OperationContract]
            ActorContainer ListActorsOfRole(RoleDTO roleDTO, ServiceContext context);

           
            /// <summary>
            /// Returns bare Guid ids rather than DTOs.
            /// </summary>
            [OperationContract]
            Guid[] ListHierarchy(ActorDTO actorDTO, ServiceContext context);
            [OperationContract]
            RoleContainer ReadAll(ServiceContext context);
            [OperationContract]
            RoleContainer ListDirectParentRolesOfActor(ActorDTO actorDTO, ServiceContext context);
            [OperationContract]
            RoleContainer ListDirectChildRolesOfRole(RoleDTO roleDTO, ServiceContext context);
            /// <summary>
            /// hierarchyList has the same Guid array type that ListHierarchy returns.
            /// </summary>
            [OperationContract]
            RoleContainer ListRolesOfActorByHierarchyListId(ActorDTO actorDTO, Guid[] hierarchyList, ServiceContext context);

            /// <summary>
            /// Has the same parameter and return types as ListDirectChildRolesOfRole.
            /// </summary>
            [OperationContract]
            RoleContainer findChildsOf(RoleDTO roleDTO, ServiceContext context);

           
        }
}
