/*
 * Validates a whole view definition and single view items through two separate overloads.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management.Validator
{
    public interface IViewDefinitionValidator
    {
        void Validate(ViewDefinition view);
        void Validate(ViewItem ViewItem);
    }
}
