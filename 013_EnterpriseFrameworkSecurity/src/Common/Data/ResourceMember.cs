/*
 * Abstract base for the members of a resource, tasks and operations, with a mapped ID (column
 * MemberID), name and description.
 */
using System;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public abstract class ResourceMember : IValidatableObject
    {
        [ProjectionMap("MemberID")]
        public int ID { get; set; }

        [ProjectionMap]
        public string Name { get; set; }

        [ProjectionMap]
        public string Description { get; set; }

        public void Accept(IApplicationRepositoryValidator validator)
        {
            // Only Task and Operation reach a validator overload; any other subclass is ignored.
            if (this is Task)
                validator.Validate((Task)this);
            else if (this is Operation)
                validator.Validate((Operation)this);
        }

        public override string ToString()
        {
            // Falls back to the type name when Name is null.
            return (Name == null) ? base.ToString() : Name;
        }
    }
}
