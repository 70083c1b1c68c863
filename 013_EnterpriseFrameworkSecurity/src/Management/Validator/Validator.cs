/*
 * Argument validation for the security managers. ArgumentNullCheck gathers static guards that
 * throw ArgumentException when their condition holds. CreatingProcessValidator demands every
 * identifying field of an entity. ReadProcessValidator accepts an entity by its ID alone and asks
 * for the identifying fields only when the ID is unset (0 or Guid.Empty), so an entity can be
 * named either way. UpdateProcessValidator and DeleteProcessValidator inherit the read rules and
 * tighten chosen overloads. The exception types carry the name of a failing property.
 */
using System;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management.Validator
{
    // argument null check functions as a convenient function in one place
    public class ArgumentNullCheck
    {
        /// <summary>
        /// IfFalseFail and IfTrueFail throw an ArgumentException with no message, so the caller
        /// learns only that some argument was rejected. The validators use IfTrueFail(x == 0) to
        /// reject unset numeric ids.
        /// </summary>
        public static void IfFalseFail(bool condition)
        {
            if (!condition) throw new ArgumentException();
        }
        public static void IfTrueFail(bool condition)
        {
            if (condition) throw new ArgumentException();
        }
        public static void IfNullFail(object obj)
        {
            if (obj == null)
                throw new ArgumentException();
        }
        /// <summary>
        /// Only the exact empty string fails; null passes, unlike in IfNullOrEmptyFail.
        /// </summary>
        public static void IfEmptyFail(string str)
        {
            if (str=="")
                throw new ArgumentException();
        }
        /// <summary>
        /// Reads ar.Length directly, so the array must be non-null; IfNullOrEmptyFail is the
        /// overload that also rejects null.
        /// </summary>
        public static void IfEmptyFail(Array ar)
        {
            if (ar.Length == 0)
                throw new ArgumentException();
        }
        /// <summary>
        /// Zero is taken as the unset default, and any other value passes, including negative ints
        /// in the int overload.
        /// </summary>
        public static void IfDefaultFail(byte b)
        {
            if (b == 0)
                throw new ArgumentException("byte can not be 0");
        }
        public static void IfDefaultFail(int b)
        {
            if (b == 0)
                throw new ArgumentException("int can not be 0");
        }
        public static void IfNullOrEmptyFail(string str)
        {
            if (string.IsNullOrEmpty(str))
                throw new ArgumentException("string can not be null or empty for the input argument");
        }
        /// <summary>
        /// Null is tested first, so ar.Length is read only on a real array.
        /// </summary>
        public static void IfNullOrEmptyFail(Array ar)
        {
            if (ar==null || ar.Length == 0)
                throw new ArgumentException();
        }
    }
    /// <summary>
    ///  provide a validation process when a creation of the given type of objects are required
    /// </summary>
    public class CreatingProcessValidator : IApplicationRepositoryValidator
    {
        /// <summary>
        /// Creation requires every field whatever the ID is. An Application with ID 5 and no
        /// Version fails here, although the read rules would accept it.
        /// </summary>
        public void Validate(Application application)
        {
            ArgumentNullCheck.IfNullFail(application);
            ArgumentNullCheck.IfNullOrEmptyFail(application.Name);
            ArgumentNullCheck.IfNullOrEmptyFail(application.Namespace);
            ArgumentNullCheck.IfNullOrEmptyFail(application.Version);
        }

        public void Validate(ClassResource @class)
        {
            ArgumentNullCheck.IfNullFail(@class);
            // An ApplicationID of 0 means the resource belongs to no application, and it is
            // rejected.
            ArgumentNullCheck.IfTrueFail(@class.ApplicationID == 0);
            ArgumentNullCheck.IfNullOrEmptyFail(@class.Assembly);
            ArgumentNullCheck.IfNullOrEmptyFail(@class.Name);
            ArgumentNullCheck.IfNullOrEmptyFail(@class.Namespace);

        }

        public void Validate(UsecaseResource usecase)
        {
            ArgumentNullCheck.IfNullFail(usecase);
            ArgumentNullCheck.IfTrueFail(usecase.ApplicationID == 0);
            ArgumentNullCheck.IfNullOrEmptyFail(usecase.Name);
            ArgumentNullCheck.IfNullOrEmptyFail(usecase.Namespace);

        }

        /// <summary>
        /// Beyond name and namespace, each kind of resource adds its own field: a view needs
        /// InstanceIdentifier, a class needs Assembly and a workflow needs Version. A use case
        /// needs nothing more.
        /// </summary>
        public void Validate(ViewResource service)
        {
            ArgumentNullCheck.IfNullFail(service);
            ArgumentNullCheck.IfTrueFail(service.ApplicationID == 0);
            ArgumentNullCheck.IfNullOrEmptyFail(service.InstanceIdentifier);
            ArgumentNullCheck.IfNullOrEmptyFail(service.Name);
            ArgumentNullCheck.IfNullOrEmptyFail(service.Namespace);
        }

        public void Validate(WorkflowResource workflow)
        {
            ArgumentNullCheck.IfNullFail(workflow);
            ArgumentNullCheck.IfTrueFail(workflow.ApplicationID == 0);
            ArgumentNullCheck.IfNullOrEmptyFail(workflow.Version);
            ArgumentNullCheck.IfNullOrEmptyFail(workflow.Name);
            ArgumentNullCheck.IfNullOrEmptyFail(workflow.Namespace);
        }

        public void Validate(Operation operation)
        {
            ArgumentNullCheck.IfNullFail(operation);
            ArgumentNullCheck.IfTrueFail(operation.ResourceID == 0);
            ArgumentNullCheck.IfTrueFail(operation.Type == 0);
            ArgumentNullCheck.IfNullOrEmptyFail(operation.Name);
            ArgumentNullCheck.IfNullOrEmptyFail(operation.Signature);
        }
        /// <summary>
        /// The task's scope may be given by ID. Only when Scope.ID is 0 must it carry its qualified
        /// name and application id instead. Example: Scope { ID = 3 } passes, while Scope { ID = 0,
        /// QualifiedName = "Sales", ApplicationID = 0 } fails.
        /// </summary>
        public void Validate(Task task)
        {
            ArgumentNullCheck.IfNullFail(task);
            ArgumentNullCheck.IfNullFail(task.Scope);
            if (task.Scope.ID == 0)
            {
                ArgumentNullCheck.IfNullOrEmptyFail(task.Scope.QualifiedName);
                ArgumentNullCheck.IfTrueFail(task.Scope.ApplicationID == 0);
            }
            ArgumentNullCheck.IfNullOrEmptyFail(task.Name);
            ArgumentNullCheck.IfNullOrEmptyFail(task.Title);
        }
        public void Validate(Scope scope)
        {
            ArgumentNullCheck.IfNullFail(scope);
            ArgumentNullCheck.IfTrueFail(scope.ApplicationID == 0);
            ArgumentNullCheck.IfNullOrEmptyFail(scope.QualifiedName);
            ArgumentNullCheck.IfNullOrEmptyFail(scope.Title);
        }
        /// <summary>
        /// The cast selects the Scope overload, so the plain scope rules run first; without the
        /// cast the call would bind back to this method. Owner and Delegator may each be named by
        /// Guid, or by qualified name when the Guid is empty. A Role named that way also needs its
        /// application id and scope name.
        /// </summary>
        public void Validate(ScopeBehalf scope)
        {
            ArgumentNullCheck.IfNullFail(scope);
            Validate((Scope)scope);
            ArgumentNullCheck.IfNullFail(scope.Owner); 
            if (scope.Owner.ID==Guid.Empty)
            {
                ArgumentNullCheck.IfNullOrEmptyFail(scope.Owner.QualifiedName);
                if (scope.Owner is Role)
                {
                    ArgumentNullCheck.IfTrueFail((scope.Owner as Role).ApplicationID==0);
                    ArgumentNullCheck.IfNullOrEmptyFail((scope.Owner as Role).ScopeName);
                }
            }
            if (scope.Delegator.ID == Guid.Empty)
            {
                ArgumentNullCheck.IfNullOrEmptyFail(scope.Delegator.QualifiedName);
                // The Role checks apply only when the delegator itself is a Role.
                if (scope.Delegator is Role)
                {
                    ArgumentNullCheck.IfTrueFail((scope.Delegator as Role).ApplicationID == 0);
                    ArgumentNullCheck.IfNullOrEmptyFail((scope.Delegator as Role).ScopeName);
                }
            }

        }
        /// <summary>
        /// Validate a user instance.
        /// </summary>
        /// <param name="user">User to validate.</param>
        public void Validate(User user)
        {
            // User, group and role use IfNullFail on their names, so an empty string is accepted
            // where other entities demand a non-empty one.
            ArgumentNullCheck.IfNullFail(user);
            ArgumentNullCheck.IfNullFail(user.QualifiedName);
            ArgumentNullCheck.IfNullFail(user.Name);
        }
        /// <summary>
        /// Validate a group instance.
        /// </summary>
        /// <param name="group">Group to validate.</param>
        public void Validate(Group group)
        {
            ArgumentNullCheck.IfNullFail(group);
            ArgumentNullCheck.IfNullFail(group.QualifiedName);
            ArgumentNullCheck.IfNullFail(group.Name);
        }
        /// <summary>
        /// Validate a role instance.
        /// </summary>
        /// <param name="role">Role to validate.</param>
        public void Validate(Role role)
        {
            ArgumentNullCheck.IfNullFail(role);
            ArgumentNullCheck.IfNullFail(role.QualifiedName);
            ArgumentNullCheck.IfNullFail(role.Name);
            ArgumentNullCheck.IfTrueFail(role.ApplicationID == 0);
        }

        /// <summary>
        /// A rule needs its Content at creation, while the read rules ask only for Name and
        /// Version.
        /// </summary>
        public void Validate(Rule rule)
        {
            ArgumentNullCheck.IfNullFail(rule);
            ArgumentNullCheck.IfNullOrEmptyFail(rule.Name);
            ArgumentNullCheck.IfNullOrEmptyFail(rule.Content);
            ArgumentNullCheck.IfNullOrEmptyFail(rule.Version);
        }
        /// <summary>
        /// Creation requires the caller to supply a nonzero OfficeID, while Name only has to be
        /// non-null.
        /// </summary>
        public void Validate(Office office)
        {
            ArgumentNullCheck.IfNullFail(office);
            ArgumentNullCheck.IfNullFail(office.Name);
            ArgumentNullCheck.IfTrueFail(office.OfficeID==0);
        }
    
    }
    /// <summary>
    /// Deletion applies the read rules to every entity except ScopeBehalf, whose override adds a
    /// guard for the default scope.
    /// </summary>
    public class DeleteProcessValidator : ReadProcessValidator 
    {
        /// <summary>
        /// Validate a scope.
        /// </summary>
        /// <param name="scope">scope to validate.</param>
        public override void Validate(ScopeBehalf scope)
        {
            // The read checks run first, so a null scope or a missing identity is rejected before
            // the repository is touched.
            base.Validate(scope);
            // A scope given by its ID alone is read first, so its stored name is the one compared.
            if (scope.ID != 0 && scope.QualifiedName == null)
                Repository.Instance.Applications.Scopes.Read(scope);
            // The comparison ignores case, so "default" and "DEFAULT" are refused too. A plain
            // Exception is thrown here, not the ArgumentException used by the other checks.
            if (string.Compare(scope.QualifiedName, "Default",true)==0)
                throw new Exception("Default scope can not be deleted");
        }
    }
    /// <summary>
    /// Base type for validation failures; it sets no message of its own.
    /// </summary>
    [Serializable]
    public class EntityValidationException : Exception
    {

        public EntityValidationException() { }
    }
    #region validation exceptions

    /// <summary>
    /// PropertyName records which property was null or empty.
    /// </summary>
    public class PropertyNullOrEmptyException : EntityValidationException
    {
        public string PropertyName { get; set; }
        public PropertyNullOrEmptyException(string property)
        {
            PropertyName = property;
        }

    }
    /// <summary>
    /// Fixes PropertyName to "ID" for an entity whose identifier was not set.
    /// </summary>
    public class IdNotSetException : PropertyNullOrEmptyException
    {
        public IdNotSetException()
            : base("ID") { }
    }
    #endregion
    /// <summary>
    /// provide a validation process when a read of the given type of objects are required
    /// </summary>
    public class ReadProcessValidator : IApplicationRepositoryValidator
    {
        /// <summary>
        /// An application with a nonzero ID needs nothing more. With ID 0 it must be identified by
        /// name, namespace and version together.
        /// </summary>
        public virtual void Validate(Application application)
        {
            ArgumentNullCheck.IfNullFail(application);
            if (application.ID == 0)
            {
                ArgumentNullCheck.IfNullOrEmptyFail(application.Name);
                ArgumentNullCheck.IfNullOrEmptyFail(application.Namespace);
                ArgumentNullCheck.IfNullOrEmptyFail(application.Version);
            }
        }

        public virtual void Validate(ClassResource @class)
        {
            ArgumentNullCheck.IfNullFail(@class);
            if (@class.ID == 0)
            {
                ArgumentNullCheck.IfTrueFail(@class.ApplicationID == 0);
                ArgumentNullCheck.IfNullOrEmptyFail(@class.Assembly);
                ArgumentNullCheck.IfNullOrEmptyFail(@class.Name);
                ArgumentNullCheck.IfNullOrEmptyFail(@class.Namespace);
            }
        }

        public virtual void Validate(UsecaseResource usecase)
        {
            ArgumentNullCheck.IfNullFail(usecase);
            if (usecase.ID == 0)
            {
                ArgumentNullCheck.IfTrueFail(usecase.ApplicationID == 0);
                ArgumentNullCheck.IfNullOrEmptyFail(usecase.Name);
                ArgumentNullCheck.IfNullOrEmptyFail(usecase.Namespace);
            }
        }

        public virtual void Validate(ViewResource service)
        {
            ArgumentNullCheck.IfNullFail(service);
            if (service.ID == 0)
            {
                ArgumentNullCheck.IfTrueFail(service.ApplicationID == 0);
                ArgumentNullCheck.IfNullOrEmptyFail(service.InstanceIdentifier);
                ArgumentNullCheck.IfNullOrEmptyFail(service.Name);
                ArgumentNullCheck.IfNullOrEmptyFail(service.Namespace);
            }
        }

        public virtual void Validate(WorkflowResource workflow)
        {
            ArgumentNullCheck.IfNullFail(workflow);
            if (workflow.ID == 0)
            {
                ArgumentNullCheck.IfTrueFail(workflow.ApplicationID == 0);
                ArgumentNullCheck.IfNullOrEmptyFail(workflow.Version);
                ArgumentNullCheck.IfNullOrEmptyFail(workflow.Name);
                ArgumentNullCheck.IfNullOrEmptyFail(workflow.Namespace);
            }
        }

        public virtual void Validate(Operation operation)
        {
            ArgumentNullCheck.IfNullFail(operation);
            // Same pattern: a nonzero ID is enough, otherwise the full set of creation fields is
            // required.
            if (operation.ID == 0)
            { 
                ArgumentNullCheck.IfTrueFail(operation.ResourceID == 0); 
                ArgumentNullCheck.IfTrueFail(operation.Type == 0); 
                ArgumentNullCheck.IfNullOrEmptyFail(operation.Name);
                ArgumentNullCheck.IfNullOrEmptyFail(operation.Signature);
            }
        }
        public virtual void Validate(Task task)
        {
            ArgumentNullCheck.IfNullFail(task);
            // A task with an ID passes without its Scope being looked at. Otherwise the scope is
            // required and follows the same ID-or-name rule as at creation.
            if (task.ID == 0)
            {
                ArgumentNullCheck.IfNullFail(task.Scope);
                if (task.Scope.ID == 0)
                {
                    ArgumentNullCheck.IfNullOrEmptyFail(task.Scope.QualifiedName);
                    ArgumentNullCheck.IfTrueFail(task.Scope.ApplicationID == 0);
                }
                ArgumentNullCheck.IfNullOrEmptyFail(task.Name);
                ArgumentNullCheck.IfNullOrEmptyFail(task.Title);
            }
        }
        public virtual void Validate(Scope scope)
        {
            ArgumentNullCheck.IfNullFail(scope);
            if (scope.ID == 0)
            {
                ArgumentNullCheck.IfTrueFail(scope.ApplicationID == 0);
                ArgumentNullCheck.IfNullOrEmptyFail(scope.QualifiedName);
            }
        }
        /// <summary>
        /// The null check happens inside Validate(Scope), which runs first. Because that overload
        /// is virtual, a subclass override of it would run at this point.
        /// </summary>
        public virtual void Validate(ScopeBehalf scope)
        {

            Validate((Scope)scope);
            ArgumentNullCheck.IfNullFail(scope.Owner);
            if (scope.Owner.ID == Guid.Empty)
            {
                ArgumentNullCheck.IfNullOrEmptyFail(scope.Owner.QualifiedName);
                if (scope.Owner is Role)
                {
                    ArgumentNullCheck.IfTrueFail((scope.Owner as Role).ApplicationID == 0);
                    ArgumentNullCheck.IfNullOrEmptyFail((scope.Owner as Role).ScopeName);
                }
            }
            if (scope.Delegator.ID == Guid.Empty)
            {
                ArgumentNullCheck.IfNullOrEmptyFail(scope.Delegator.QualifiedName);
                if (scope.Delegator is Role)
                {
                    ArgumentNullCheck.IfTrueFail((scope.Delegator as Role).ApplicationID == 0);
                    ArgumentNullCheck.IfNullOrEmptyFail((scope.Delegator as Role).ScopeName);
                }
            }

        }
        /// <summary>
        /// Guid.Empty marks an unset id for users, groups and roles. Only then is the qualified
        /// name checked, and only for null.
        /// </summary>
        public virtual void Validate(User user)
        {
            ArgumentNullCheck.IfNullFail(user);
            if (user.ID==Guid.Empty)
                ArgumentNullCheck.IfNullFail(user.QualifiedName);
        }
        public virtual void Validate(Group group)
        {
            ArgumentNullCheck.IfNullFail(group);
            if (group.ID == Guid.Empty)
                ArgumentNullCheck.IfNullFail(group.QualifiedName);
        }
        public virtual void Validate(Role role)
        {
            ArgumentNullCheck.IfNullFail(role);
            if (role.ID == Guid.Empty)
            {
                ArgumentNullCheck.IfNullFail(role.QualifiedName);
                ArgumentNullCheck.IfTrueFail(role.ApplicationID == 0);
            }
        }
        /// <summary>
        /// The Rule and Office overloads are not virtual, so subclasses cannot override them, and
        /// the update and delete validators apply these read rules unchanged.
        /// </summary>
        public void Validate(Rule rule)
        {
            ArgumentNullCheck.IfNullFail(rule);
            if (rule.ID == Guid.Empty)
            {
                ArgumentNullCheck.IfNullOrEmptyFail(rule.Name);
                ArgumentNullCheck.IfNullOrEmptyFail(rule.Version);
            }
        }
        /// <summary>
        /// An OfficeID of 0 means the office is named instead, so Name must then be non-null.
        /// </summary>
        public void Validate(Office office)
        {
            ArgumentNullCheck.IfNullFail(office);
            if (office.OfficeID==0)
            {
                ArgumentNullCheck.IfNullFail(office.Name);
            }
        }
    }
    /// <summary>
    /// Update runs the read checks and then the full creation checks, but only for ClassResource
    /// and Application. Every other type is validated with the read rules alone.
    /// </summary>
    public class UpdateProcessValidator:ReadProcessValidator
    {
        /// <summary>
        /// One creation validator per instance, reused by both overrides; it holds no state.
        /// </summary>
        CreatingProcessValidator _create = new CreatingProcessValidator();
        /// <summary>
        /// The creation rules require every field anyway, so the read step adds only its null
        /// check, and an updated class resource must be complete, not just carry its ID.
        /// </summary>
        public override void Validate(ClassResource @class)
        {  base.Validate(@class);
            _create.Validate(@class);
        }
        public override void Validate(Application application)
        {
            base.Validate(application);
            _create.Validate(application);
        }
    }
}
