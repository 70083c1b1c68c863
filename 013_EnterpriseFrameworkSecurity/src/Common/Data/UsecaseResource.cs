/*
 * Resource kind with an optional ParentId, mapped and change-tracked, which stays null when no
 * value is set.
 */
using System;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class UsecaseResource : Resource
    {
        [ProjectionMap]
        [PropertyChangeTrack]
        public Nullable<int> ParentId { get; set; }
    }
}
