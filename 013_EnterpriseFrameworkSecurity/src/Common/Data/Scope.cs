/*
 * Scope belonging to an application, identified by a mapped ID and a QualifiedName. IsDefault is a
 * case-sensitive match of QualifiedName against "Default", so "default" does not count as the
 * default scope.
 */
using System;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class Scope : IValidatableObject
    {
        public const string DefaultApplicationScope = "Default";

        [ProjectionMap("ScopeID")]
        public int ID { get; set; }

        public int ApplicationID { get; set; }

        [ProjectionMap]
        public string Title { get; set; }

        [ProjectionMap]
        public string Description { get; set; }

        [ProjectionMap]
        public string QualifiedName { get; set; }

        public bool IsDefault
        {
            get
            {
                return QualifiedName == DefaultApplicationScope;
            }
        }

        public void Accept(IApplicationRepositoryValidator validator)
        {
            // A ScopeBehalf is sent to its own validator overload; any other scope goes to the
            // Scope overload.
            if (this is ScopeBehalf)
                validator.Validate((ScopeBehalf)this);
            else
                if (this != null)
                    validator.Validate(this);
        }
    }
}
