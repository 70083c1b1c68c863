/*
 * Manages roles and their ties to actors: create, delete, update, read one or read all, assign or
 * release actors under roles, and list role hierarchies from the actor side or the role side.
 */
using System.Collections.Generic;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    public interface IRoleManager
    {
        void Create(Role role);
        void Delete(params Role[] roles);
        void Update(Role role, params string[] properties);
        void Read(Role roleIdOrName);
        IList<Role> ReadAll();

        /// <summary>
        /// The two Manage overloads cover the two shapes of a link: many parent roles for one
        /// actor, or one parent role for any number of actors passed as separate arguments.
        /// </summary>
        void Manage(ManagerAction action, Role[] parentRoles, Actor childActor);
        void Manage(ManagerAction action, Role parentRole, params Actor[] childActors);

        Actor[] ListActorsOfRole(Role roleIdOrName);
        RoleHierarchy[] ListRolesOfActor(Actor actorIdOrName);
        /// <summary>
        /// Takes a Guid array, the same type ListHierarchy returns, so one call's result can feed
        /// the other.
        /// </summary>
        RoleHierarchy[] ListRolesOfActor(Actor actorIdOrName, System.Guid[] hierarchyList);
        RoleHierarchy[] ListAllParentRolesOfActor(Actor actorIdOrName);
        RoleHierarchy[] ListAllChildRolesOfRole(Role roleIdOrName);
        RoleHierarchy[] ListDirectParentRolesOfActor(Actor actorIdOrName);

        System.Guid[] ListHierarchy(Actor actorIdOrName);
    }
}
