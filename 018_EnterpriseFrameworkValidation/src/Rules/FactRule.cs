/*
 * Base for leaf rules carrying a fixed boolean outcome that subclasses set.
 */
namespace EnterpriseFramework.Validation.Rules
{
    public abstract class FactRule : ValidationRule
    {
        public bool FactResult
        {
            get;
            set;
        }
    }
}
