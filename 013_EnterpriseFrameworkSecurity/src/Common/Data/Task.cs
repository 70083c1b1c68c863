/*
 * Resource member for a task with a title, an optional scope and an operation array that sits
 * outside projection.
 */
using System;
using EnterpriseFramework.Entity.Projection;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class Task : ResourceMember
    {
        [ProjectionMap]
        public string Title { get; set; }

        public Scope Scope { get; set; }
        public Task()
        {
        }

        public Task(int applicationId)
        {
            // Builds a new default scope for the given application, whereas the parameterless
            // constructor leaves Scope null.
            this.Scope = new Scope();
            this.Scope.QualifiedName = Scope.DefaultApplicationScope;
            this.Scope.ApplicationID = applicationId;
        }

        Operation[] _operations;

        public Operation[] GetOperations()
        {
            return _operations;
        }

        public void SetOperations(Operation[] op)
        {
            _operations = op;
        }

    }
}
