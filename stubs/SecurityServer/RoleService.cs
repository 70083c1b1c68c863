// Stand-in for the server's implementation of Common.sec.IRoleService (not in this code): roles,
// their links to the actors below them (users, groups or roles) and the hierarchy those make.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace SecurityServer
{
    class RoleService : StandInService, IRoleService
    {
        public void Create(RoleDTO roleDTO, ServiceContext context) => Do(() =>
        {
            if (S.Actors.Any(a => a.ID == roleDTO.ID || a is RoleDTO && string.Equals(a.QualifiedName, roleDTO.QualifiedName, StringComparison.OrdinalIgnoreCase)))
                throw new FaultException("The role " + roleDTO.QualifiedName + " already exists");
            if (roleDTO.ID == Guid.Empty) roleDTO.ID = Guid.NewGuid();
            S.Actors.Add(roleDTO);
        });

        public void Delete(ActorContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var id in container.ActorDTOLst.Select(S.IdOf).Where(id => id != Guid.Empty).ToList())
            {
                S.Actors.RemoveAll(a => a.ID == id);
                S.RoleLinks.RemoveAll(l => l.Item1 == id || l.Item2 == id);
                S.Permissions.RemoveAll(p => p.Actor != null && p.Actor.ID == id);
            }
        });

        public void Update(ServiceContext context, RoleDTO roleDTO, params string[] properties) => Do(() =>
            Store.Copy(roleDTO, Find(roleDTO), properties));

        public RoleDTO Read(RoleDTO roleDTO, ServiceContext context) => Do(() => Find(roleDTO));

        static RoleDTO Find(ActorDTO role)
        {
            var found = S.Find(role) as RoleDTO;
            if (found == null) throw new FaultException("No role " + (role.QualifiedName ?? role.ID.ToString()));
            return found;
        }

        public void ManageActorWithRoles(bool IsAssign, ActorDTO actorDTO, ActorContainer roleContainer, ServiceContext context) => Do(() =>
        {
            var child = Id(actorDTO);
            foreach (var role in roleContainer.ActorDTOLst) Link(IsAssign, Find(role).ID, child);
        });

        public void ManageRoleWithActors(bool IsAssign, RoleDTO roleDTO, ActorContainer actorContainer, ServiceContext context) => Do(() =>
        {
            var parent = Find(roleDTO).ID;
            foreach (var actor in actorContainer.ActorDTOLst) Link(IsAssign, parent, Id(actor));
        });

        static Guid Id(ActorDTO actor)
        {
            var id = S.IdOf(actor);
            if (id == Guid.Empty) throw new FaultException("No actor " + (actor.QualifiedName ?? actor.ID.ToString()));
            return id;
        }

        /// <summary>Links a role above an actor; a link that would close a loop is refused.</summary>
        static void Link(bool assign, Guid parent, Guid child)
        {
            var link = Tuple.Create(parent, child);
            S.RoleLinks.Remove(link);
            if (!assign) return;
            if (parent == child || S.Hierarchy(parent).Contains(child))
                throw new FaultException("The role link would make a loop");
            S.RoleLinks.Add(link);
        }

        public ActorContainer ListActorsOfRole(RoleDTO roleDTO, ServiceContext context) => Do(() =>
        {
            var children = S.ChildActors(Find(roleDTO).ID).ToList();
            return new ActorContainer { ActorDTOLst = S.Actors.Where(a => children.Contains(a.ID)).ToList() };
        });

        public Guid[] ListHierarchy(ActorDTO actorDTO, ServiceContext context) => Do(() => S.Hierarchy(Id(actorDTO)).ToArray());

        public RoleContainer ReadAll(ServiceContext context) => Do(() => Roles(S.ActorsOf<RoleDTO>().Select(r => r.ID)));

        public RoleContainer ListDirectParentRolesOfActor(ActorDTO actorDTO, ServiceContext context) =>
            Do(() => Roles(S.ParentRoles(Id(actorDTO))));

        public RoleContainer ListDirectChildRolesOfRole(RoleDTO roleDTO, ServiceContext context) =>
            Do(() => Roles(S.ChildActors(Find(roleDTO).ID)));

        public RoleContainer ListRolesOfActorByHierarchyListId(ActorDTO actorDTO, Guid[] hierarchyList, ServiceContext context) =>
            Do(() => Roles(S.Hierarchy(Id(actorDTO)).Where(hierarchyList.Contains)));

        public RoleContainer findChildsOf(RoleDTO roleDTO, ServiceContext context) =>
            Do(() => Roles(S.ChildActors(Find(roleDTO).ID)));

        static RoleContainer Roles(IEnumerable<Guid> ids)
        {
            var wanted = ids.ToList();
            return new RoleContainer { RoleDTOLst = S.ActorsOf<RoleDTO>().Where(r => wanted.Contains(r.ID)).ToList() };
        }
    }
}
