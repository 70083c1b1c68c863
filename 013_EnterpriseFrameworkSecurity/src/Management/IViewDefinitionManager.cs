/*
 * Manages view definitions: lists, reads, creates, deletes and updates them, and looks one up by
 * its view name and namespace strings.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    public interface IViewDefinitionManager
    {
        ViewDefinition[] List();
        ViewDefinition Read(ViewDefinition viewDefinition);
        void Create(ViewDefinition viewDefinition);
        void Delete(params ViewDefinition[] viewDefinitions);
        void Update(ViewDefinition viewDefinition, params string[] properties);

        ViewDefinition ReadByName(string viewName, string _namespace);
    }
}
