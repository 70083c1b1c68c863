/*
 * Validator with one Validate overload per repository type, from applications and each resource
 * kind to operations, tasks, scopes, users, groups, roles, rules and offices. An object
 * implementing IValidatableObject can call validator.Validate(this) inside Accept, and overload
 * resolution on its static type picks the matching method.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management.Validator
{
    public interface IApplicationRepositoryValidator
    {
        void Validate(Application application);
        void Validate(ClassResource @class);
        void Validate(ViewResource service);
        void Validate(WorkflowResource workflow);
        void Validate(UsecaseResource usecase);

        void Validate(Operation operation);

        void Validate(Task task);
        void Validate(Scope scope);
        void Validate(ScopeBehalf scope);

        void Validate(User user);
        void Validate(Group group);
        void Validate(Role role);
        void Validate(Rule rule);
        void Validate(Office office);
    }
}
