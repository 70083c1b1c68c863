/*
 * Resource kind that adds an assembly name, mapped and change-tracked; Resource.Accept sends it to
 * the ClassResource validator overload.
 */
using System;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class ClassResource : Resource
    {

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Assembly { get; set; }
        
    }
}
