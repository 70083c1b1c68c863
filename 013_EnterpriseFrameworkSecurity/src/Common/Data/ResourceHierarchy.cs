/*
 * Resource node that links to parent and child nodes, forming a graph that only code in the same
 * assembly can build, through the internal constructor and the two adders. Each node keeps private
 * lists and exposes read-only views of them, so outside code can read the links but not change
 * them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public partial class ResourceHierarchy : Resource
    {
        #region variables

        List<ResourceHierarchy> _listChilds = new List<ResourceHierarchy>();
        List<ResourceHierarchy> _listParents = new List<ResourceHierarchy>();

        ReadOnlyCollection<ResourceHierarchy> _childs;
        ReadOnlyCollection<ResourceHierarchy> _parents;

        #endregion

        #region members

        internal void AddChilds(ResourceHierarchy child)
        {
            _listChilds.Add(child);
        }

        internal void AddParents(ResourceHierarchy child)
        {
            _listParents.Add(child);
        }

        #endregion

        #region constructors

        internal ResourceHierarchy(Resource res)
        {
            // Field initializers have already created the lists. The wrappers are live views over
            // them, so entries added later by AddChilds or AddParents appear in Childs and
            // Parents.
            _childs = new ReadOnlyCollection<ResourceHierarchy>(_listChilds);
            _parents = new ReadOnlyCollection<ResourceHierarchy>(_listParents);
            assignInternalProperties(res);
        }

        #endregion

        #region properties

        public ReadOnlyCollection<ResourceHierarchy> Childs
        {
            get { return _childs; }
        }

        public ReadOnlyCollection<ResourceHierarchy> Parents
        {
            get { return _parents; }
        }

        #endregion
    }
}
