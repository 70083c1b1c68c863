/*
 * Contract for validating a whole target object to one pass or fail result.
 */
namespace EnterpriseFramework.Validation
{
    public interface IObjectValidatorProvider
    {
        bool Validate(object target);
    }
}
