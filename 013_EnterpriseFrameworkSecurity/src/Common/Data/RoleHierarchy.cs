/*
 * Role node that records its parent and child roles, so a role graph can be walked in both
 * directions. Nodes are linked through the public AddChilds and AddParents, and callers read the
 * links through read-only views that follow the underlying lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class RoleHierarchy : Role
    {
        #region variables

        List<RoleHierarchy> _listChilds = new List<RoleHierarchy>();
        List<RoleHierarchy> _listParents = new List<RoleHierarchy>();

        ReadOnlyCollection<RoleHierarchy> _childs;
        ReadOnlyCollection<RoleHierarchy> _parents;

        #endregion

        #region members

        public  void AddChilds(RoleHierarchy child)
        {
            _listChilds.Add(child);
        }

        public void AddParents(RoleHierarchy child)
        {
            _listParents.Add(child);
        }

        #endregion

        #region constructors

        /// <summary>
        /// Copies the role's fields one by one, so later changes to the source role do not show up
        /// here. The child and parent lists start empty.
        /// </summary>
        public RoleHierarchy(Role role)
        {
            this.ApplicationID = role.ApplicationID;
            this.ScopeName = role.ScopeName;
            this.Description = role.Description;
            this.ID = role.ID;
            this.Name = role.Name;
            this.QualifiedName = role.QualifiedName;

            this.Type = ActorType.Role;

            _childs = new ReadOnlyCollection<RoleHierarchy>(_listChilds);
            _parents = new ReadOnlyCollection<RoleHierarchy>(_listParents);
        }

        /// <summary>
        /// Used when there is no source role. All the copied fields keep their defaults, apart from
        /// ScopeName "Default" and Type Role, which the base constructors set.
        /// </summary>
        public RoleHierarchy()
        {
            _childs = new ReadOnlyCollection<RoleHierarchy>(_listChilds);
            _parents = new ReadOnlyCollection<RoleHierarchy>(_listParents);
        }

        #endregion

        #region properties

        public ReadOnlyCollection<RoleHierarchy> Childs
        {
            get { return _childs; }
        }
        
        public ReadOnlyCollection<RoleHierarchy> Parents
        {
            get { return _parents; }
        }

        #endregion
    }
}
