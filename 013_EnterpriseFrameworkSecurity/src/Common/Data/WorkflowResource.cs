/*
 * Resource kind that adds a mapped, change-tracked Version string; Resource.Accept routes it to
 * the WorkflowResource validator overload.
 */
using System;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class WorkflowResource : Resource
    {
        [ProjectionMap]
        [PropertyChangeTrack]
        public string Version { get; set; }
    }
}
