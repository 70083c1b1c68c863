/*
 * Accept hands the object to a validator, whose per-type overload then checks it.
 */
namespace EnterpriseFramework.Security.Management.Validator
{
    public interface IValidatableObject
    {
        void Accept(IApplicationRepositoryValidator validator);
    }
}
