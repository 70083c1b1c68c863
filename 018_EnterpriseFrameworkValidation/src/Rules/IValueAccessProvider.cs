/*
 * Registers and looks up the context value provider tied to each validation rule.
 */
using EnterpriseFramework.Validation.ValueLinks;

namespace EnterpriseFramework.Validation.Rules
{
    public interface IValueAccessProvider
    {
        void RegisterValueSink(ValidationRule rule, IContextValueProvider sink);
        IContextValueProvider GetSink(ValidationRule rule);
    }
}
