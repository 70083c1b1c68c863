/*
 * Abstract base for the resource kinds, with a mapped and change-tracked ID, name, description and
 * namespace. ApplicationID carries no mapping attribute. Accept picks the validator overload from
 * the concrete subclass.
 */
using System;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public abstract class Resource : IValidatableObject
    {
        [ProjectionMap("ResourceID")]
        [PropertyChangeTrack]
        public int ID { get; set; }

        public int ApplicationID { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Name { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Description { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Namespace { get; set; }

        public void Accept(IApplicationRepositoryValidator validator)
        {
            // The checks run in this order and the first match wins. A subclass outside these
            // four, such as ResourceHierarchy, reaches no validator overload, and the call does
            // nothing.
            if (this is ClassResource)
                validator.Validate((ClassResource)this);
            else if (this is WorkflowResource)
                validator.Validate((WorkflowResource)this);
            else if (this is ViewResource)
                validator.Validate((ViewResource)this);
            else if (this is UsecaseResource)
                validator.Validate((UsecaseResource)this);
        }
    }
}
