/*
 * Acts as a client-side role manager. Each public method checks its arguments with
 * FailNullOrEmptyArgument and a validator from Repository.Instance, maps domain objects to DTOs
 * with MapSecurityDataType and forwards one call to IRoleService through ServiceProvider;
 * ListHierarchy instead opens its own channel. The listing methods then build RoleHierarchy graphs
 * on the client. They fetch a first set of roles, walk down with loadChilds or up with
 * ParentHierarchyFinder (one service call per visited role), and finally link parents to children
 * with loadParentsFromExistingChilds. The _levelIndex field is the only state kept between calls,
 * and the listing methods reset it before a walk.
 */
using System;
using EnterpriseFramework.Security.Common.Data;
using System.Collections.Generic;
using EnterpriseFramework.Security.Management.Validator;
using System.Linq;
using Common.sec;
using Common.sec.DTO;
using EnterpriseFramework.Client.ServiceProvider;
using WcfUtils.ClientUtils;


namespace EnterpriseFramework.Security.Management
{
    public class RoleManagerImpl : ManagerBase, IRoleManager
    {
        /// <summary>
        /// Call counter for depth-limited walks in loadChilds. It is instance state, so concurrent
        /// listing calls on one instance share it, and it changes only when a finite maxLevel is
        /// passed.
        /// </summary>
        private uint _levelIndex = 0;
        #region IRoleManager Members

        /// <summary>
        /// Defaults are filled in before validation, so the CreationValidator sees them: an empty
        /// ID gets a new Guid on the client and a null Name takes QualifiedName. Both are written
        /// into the caller's Role, so it keeps the generated ID after the call.
        /// </summary>
        public void Create(Role role)
        {
            FailNullOrEmptyArgument(role);
            if (role.ID == Guid.Empty)
                role.ID = Guid.NewGuid();

            if (role.Name == null)
                role.Name = role.QualifiedName;

            role.Accept(Repository.Instance.CreationValidator);
            ServiceProvider.AnonymousCall<IRoleService>("Create", new object[] { MapSecurityDataType.Map(role) });
        }

        /// <summary>
        /// All roles pass the DeleteValidator before any request is sent, and then they go to the
        /// service together as one container in a single Delete call.
        /// </summary>
        public void Delete(params Role[] roles)
        {
            FailNullOrEmptyArgument(roles);
            foreach (Role role in roles)
            {
                role.Accept(Repository.Instance.DeleteValidator);
            }

            ServiceProvider.AnonymousCall<IRoleService>("Delete", new object[] { MapSecurityDataType.GetContainerFromArray(roles) });
        }

        /// <summary>
        /// Each converted role has Type set to ActorType.Role; the returned list is new and empty
        /// when the service returns no DTOs.
        /// </summary>
        public IList<Role> ReadAll()
        {
            IList<Role> roles = new List<Role>();

            List<RoleDTO> roleDTOs = ServiceProvider.AnonymousCallWithResult<IRoleService, RoleContainer>("ReadAll", new object[0]).RoleDTOLst;

            foreach (RoleDTO roleDTO in roleDTOs)
            {
                Role role = MapSecurityDataType.Map(roleDTO);
                role.Type = ActorType.Role;
                roles.Add(role);
            }

            return roles;
        }

        /// <summary>
        /// The properties array is forwarded unchanged next to the mapped role through
        /// AnonymousCallWithParams.
        /// </summary>
        public void Update(Role role, params string[] properties)
        {
            FailNullOrEmptyArgument(role, properties);

            role.Accept(Repository.Instance.UpdateValidator);
            ServiceProvider.AnonymousCallWithParams<IRoleService>("Update", new object[] { MapSecurityDataType.Map(role), properties });
        }

        /// <summary>
        /// The argument works as a key: after ReadValidator passes, the result replaces ID, Name,
        /// QualifiedName, Description, ApplicationID and ScopeName, while other properties such as
        /// Type keep the caller's values.
        /// </summary>
        public void Read(Role roleIdOrName)
        {
            FailNullOrEmptyArgument(roleIdOrName);

            roleIdOrName.Accept(Repository.Instance.ReadValidator);

            // The caller's object is filled from the service result.
            var read = MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<IRoleService, RoleDTO>("Read", new object[] { MapSecurityDataType.Map(roleIdOrName) }));
            roleIdOrName.ID = read.ID;
            roleIdOrName.Name = read.Name;
            roleIdOrName.QualifiedName = read.QualifiedName;
            roleIdOrName.Description = read.Description;
            roleIdOrName.ApplicationID = read.ApplicationID;
            roleIdOrName.ScopeName = read.ScopeName;
        }

        /// <summary>
        /// One actor against several roles: the actor and every role pass ReadValidator before the
        /// single ManageActorWithRoles call, which gets the roles as one container.
        /// </summary>
        public void Manage(ManagerAction action, Role[] parentRoles, Actor childActor)
        {
            FailNullOrEmptyArgument(parentRoles, childActor);
            childActor.Accept(Repository.Instance.ReadValidator);

            foreach (Role parentRole in parentRoles)
            {
                parentRole.Accept(Repository.Instance.ReadValidator);
            }

            // Both branches make the same call and differ only in the leading flag: true for Assign,
            // and false for any other action.
            if (action == ManagerAction.Assign)
                ServiceProvider.AnonymousCall<IRoleService>("ManageActorWithRoles", new object[] { true, MapSecurityDataType.Map(childActor), MapSecurityDataType.GetContainerFromArray(parentRoles) });
            else
                ServiceProvider.AnonymousCall<IRoleService>("ManageActorWithRoles", new object[] { false, MapSecurityDataType.Map(childActor), MapSecurityDataType.GetContainerFromArray(parentRoles) });
        }

        /// <summary>
        /// Mirror of the previous overload for one role and several actors, sent as
        /// ManageRoleWithActors with the role first.
        /// </summary>
        public void Manage(ManagerAction action, Role parentRole, params Actor[] childActors)
        {
            FailNullOrEmptyArgument(parentRole, childActors);
            parentRole.Accept(Repository.Instance.ReadValidator);

            foreach(Actor childActor in childActors)
            {
                childActor.Accept(Repository.Instance.ReadValidator);
            }
            if (action == ManagerAction.Assign)
                ServiceProvider.AnonymousCall<IRoleService>("ManageRoleWithActors", new object[] { true, MapSecurityDataType.Map(parentRole), MapSecurityDataType.GetContainerFromArray(childActors) });
            else
                ServiceProvider.AnonymousCall<IRoleService>("ManageRoleWithActors", new object[] { false, MapSecurityDataType.Map(parentRole), MapSecurityDataType.GetContainerFromArray(childActors) });
        }

        public Actor[] ListActorsOfRole(Role roleIdOrName)
        {
            FailNullOrEmptyArgument(roleIdOrName);
            roleIdOrName.Accept(Repository.Instance.ReadValidator);
            return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRoleService, ActorContainer>("ListActorsOfRole", new object[] { MapSecurityDataType.Map(roleIdOrName) }));
        }

        public Guid[] ListHierarchy(Actor actorIdOrName)
        {
            FailNullOrEmptyArgument(actorIdOrName);
            actorIdOrName.Accept(Repository.Instance.ReadValidator);

            // The channel is created directly rather than through ServiceProvider, and the using
            // block disposes it even though the result is returned from inside the block.
            using (IRoleService service = ChannelProvider.CreateChannel<IRoleService>(""))
            {
                return service.ListHierarchy(MapSecurityDataType.Map(actorIdOrName), null);
            }
        }

        /// <summary>
        /// Builds the actor's role graph downward: the direct roles are the first entries,
        /// loadChilds adds every descendant with no depth limit, and parent links are filled last
        /// from the collected child links. Example: the actor holds A, A has child B and B has
        /// child C; the result is A, B, C with B under A, C under B and the matching parent links.
        /// </summary>
        public RoleHierarchy[] ListRolesOfActor(Actor actorIdOrName)
        {
            FailNullOrEmptyArgument(actorIdOrName);
            actorIdOrName.Accept(Repository.Instance.ReadValidator);

            Role[] roles = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRoleService, RoleContainer>("ListDirectParentRolesOfActor", new object[] { MapSecurityDataType.Map(actorIdOrName) }));

            List<RoleHierarchy> rolehier = new List<RoleHierarchy>();

            _levelIndex = 0;
            foreach (Role role in roles)
            {
                rolehier.Add(new RoleHierarchy(role));
            }

            this.loadChilds(rolehier, roles, uint.MaxValue);
            this.loadParentsFromExistingChilds(rolehier);

            return rolehier.ToArray();
        }

        /// <summary>
        /// Fetches no descendants: the service returns the roles filtered by hierarchyList, and
        /// links are drawn only between roles already in that set, using one findChildsOf call per
        /// role.
        /// </summary>
        public RoleHierarchy[] ListRolesOfActor(Actor actorIdOrName, Guid[] hierarchyList)
        {
            FailNullOrEmptyArgument(actorIdOrName, hierarchyList);
            actorIdOrName.Accept(Repository.Instance.ReadValidator);

            Role[] roles = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRoleService, RoleContainer>("ListRolesOfActorByHierarchyListId", new object[] { MapSecurityDataType.Map(actorIdOrName), hierarchyList }));

            List<RoleHierarchy> rolehiers = new List<RoleHierarchy>();

            foreach (Role role in roles)
                rolehiers.Add(new RoleHierarchy(role));

            // First Level
            foreach (Role role in roles)
                this.loadChilds(rolehiers, role);

            this.loadParentsFromExistingChilds(rolehiers);

            return rolehiers.ToArray();
        }

        /// <summary>
        /// Builds the upward graph: each direct role is followed by all its ancestors in
        /// depth-first order. Entries are not merged by ID, so with direct roles R1 and R2 sharing
        /// parent P the result is R1, P, R2, P. No children are fetched here, so parent links come
        /// only from Childs the entries already hold.
        /// </summary>
        public RoleHierarchy[] ListAllParentRolesOfActor(Actor actorIdOrName)
        {
            FailNullOrEmptyArgument(actorIdOrName);
            actorIdOrName.Accept(Repository.Instance.ReadValidator);

            List<RoleHierarchy> rolehiers = new List<RoleHierarchy>();
            Role[] roles = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRoleService, RoleContainer>("ListDirectParentRolesOfActor", new object[] { MapSecurityDataType.Map(actorIdOrName) }));

            _levelIndex = 0;
            foreach (Role role in roles)
            {
                rolehiers.Add(new RoleHierarchy(role));
                rolehiers.AddRange(ParentHierarchyFinder(role));
            }

            this.loadParentsFromExistingChilds(rolehiers);

            return rolehiers.ToArray();
        }

        /// <summary>
        /// Collects all ancestors of r by passing each role as the actor to
        /// ListDirectParentRolesOfActor; recursion stops where a role has no parents.
        /// </summary>
        private RoleHierarchy[] ParentHierarchyFinder(Role r)
        {
            List<RoleHierarchy> rolehiers = new List<RoleHierarchy>();

            Role[] roles = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRoleService, RoleContainer>("ListDirectParentRolesOfActor", new object[] { MapSecurityDataType.Map(r) }));
            foreach (Role role in roles)
            {
                rolehiers.Add(new RoleHierarchy(role));
                rolehiers.AddRange(ParentHierarchyFinder(role));
            }

            return rolehiers.ToArray();
        }

        /// <summary>
        /// Returns only the first level, with no child or parent links filled in here.
        /// </summary>
        public RoleHierarchy[] ListDirectParentRolesOfActor(Actor actorIdOrName)
        {
            FailNullOrEmptyArgument(actorIdOrName);
            actorIdOrName.Accept(Repository.Instance.ReadValidator);

            List<RoleHierarchy> rolehiers = new List<RoleHierarchy>();
            Role[] roles = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRoleService, RoleContainer>("ListDirectParentRolesOfActor", new object[] { MapSecurityDataType.Map(actorIdOrName) }));

            _levelIndex = 0;
            foreach (Role role in roles)
            {
                rolehiers.Add(new RoleHierarchy(role));
            }

            return rolehiers.ToArray();
        }

        /// <summary>
        /// The starting role is not in the result: the list begins with its direct children and
        /// grows by their descendants, and no parent links are filled in.
        /// </summary>
        public RoleHierarchy[] ListAllChildRolesOfRole(Role roleIdOrName)
        {
            FailNullOrEmptyArgument(roleIdOrName);
            roleIdOrName.Accept(Repository.Instance.ReadValidator);

            List<RoleHierarchy> rolehiers = new List<RoleHierarchy>();
            Role[] roles = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRoleService, RoleContainer>("ListDirectChildRolesOfRole", new object[] { MapSecurityDataType.Map(roleIdOrName) }));

            _levelIndex = 0;
            foreach (Role role in roles)
            {
                rolehiers.Add(new RoleHierarchy(role));
            }

            this.loadChilds(rolehiers, roles, uint.MaxValue);

            return rolehiers.ToArray();
        }
        #endregion

        /// <summary>
        /// Walks down from each role: one ListDirectChildRolesOfRole call per role, each child
        /// merged into listRoles by ID and attached to every entry with the parent's ID, then
        /// recursion into the children. Example: A has children B and C, B has child C; the first
        /// pass adds B and C under A, and the recursion on B finds C already listed and attaches
        /// that same entry under B.
        /// </summary>
        private void loadChilds(List<RoleHierarchy> listRoles, IEnumerable<Role> roles, uint maxLevel)
        {
            // With uint.MaxValue neither the check nor the increment runs, so the walk ends only
            // at roles without children. With a finite limit, _levelIndex counts every call that
            // passes, sibling calls included, so a limit of 2 stops the third call whatever its
            // depth.
            if (maxLevel != uint.MaxValue && _levelIndex >= maxLevel) return;

            if (maxLevel != uint.MaxValue) _levelIndex++;

            foreach (Role r in roles)
            {
                Role[] rc = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRoleService, RoleContainer>("ListDirectChildRolesOfRole", new object[] { MapSecurityDataType.Map(r) })); 
                if (rc.Length > 0)
                {
                    foreach (Role _rchild in rc)
                    {
                        RoleHierarchy rh_child = new RoleHierarchy(_rchild);
                        // A new entry is added only if none with the same ID exists. Otherwise the
                        // existing entry is attached as the child below.
                        RoleHierarchy[] existing = find(listRoles, _rchild.ID);
                        if (existing.Length == 0) 
                        {
                            listRoles.Add(rh_child);
                        }
                        else rh_child = existing[0];

                        RoleHierarchy[] rhr = find(listRoles, r.ID);
                        if (rhr != null) foreach (RoleHierarchy rh in rhr) rh.AddChilds(rh_child);
                    }
                }

                loadChilds(listRoles, rc, maxLevel);
            }
        }

        /// <summary>
        /// Linear scan returning every entry with the given ID, or an empty array when there is
        /// none.
        /// </summary>
        private RoleHierarchy[] find(List<RoleHierarchy> listRoles, Guid id)
        {
            List<RoleHierarchy> rc = new List<RoleHierarchy>();
            foreach (RoleHierarchy rh in listRoles)
            {
                if (rh.ID == id) rc.Add(rh);
            }
            return rc.ToArray();
        }

        /// <summary>
        /// Attaches children to the first entry with role's ID, taking them from the findChildsOf
        /// service operation; does nothing when role has no entry.
        /// </summary>
        private void loadChilds(List<RoleHierarchy> listRoles, Role role)
        {
            RoleHierarchy hierarchyRole = listRoles.Where(x => x.ID == role.ID).FirstOrDefault();

            if (hierarchyRole == null) return;

            IEnumerable<Role> childs = findChildsOf(role);

            foreach (Role child in childs)
            {
                // A child is attached only if its ID is already in listRoles, as that existing entry.
                RoleHierarchy existing = listRoles.FirstOrDefault(x => x.ID == child.ID);
                if (existing != null) 
                    hierarchyRole.AddChilds(existing);
            }
        }

        /// <summary>
        /// Each entry receives as parents every entry whose Childs includes its ID, found by
        /// scanning the whole list per entry. Example: if A and B both list C as a child, C gets A
        /// and B as parents.
        /// </summary>
        private void loadParentsFromExistingChilds(IEnumerable<RoleHierarchy> listRoles)
        {
            foreach (RoleHierarchy rh in listRoles)
            {
                RoleHierarchy[] pr = findParentsOf(rh, listRoles);
                if (pr.Length > 0)
                {
                    foreach (RoleHierarchy rhp in pr) rh.AddParents(rhp);
                }
            }
        }

        private RoleHierarchy[] findParentsOf(RoleHierarchy childId, IEnumerable<RoleHierarchy> listRoles)
        {
            List<RoleHierarchy> resulatList = new List<RoleHierarchy>();

            foreach (RoleHierarchy r in listRoles)
            {
                bool x = r.Childs.Any(z => z.ID == childId.ID);
                if (x) resulatList.Add(r);
            }

            RoleHierarchy[] result = resulatList.ToArray();

            return result;
        }

        private IEnumerable<Role> findChildsOf(Role theRole)
        {
            return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRoleService, RoleContainer>("findChildsOf", new object[] { MapSecurityDataType.Map(theRole) }));
        }
    }
}
