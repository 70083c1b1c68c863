/*
 * Resource kind that adds a mapped, change-tracked InstanceIdentifier string; Resource.Accept
 * routes it to the ViewResource validator overload.
 */
using System;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class ViewResource : Resource
    {
        [ProjectionMap]
        [PropertyChangeTrack]
        public string InstanceIdentifier { get; set; }

    }
}
