/*
 * Client-side manager for view definitions that forwards read, list, create, delete, update and
 * read-by-name requests to IViewDefinitionService through ServiceProvider, mapping with
 * MapSecurityDataType. Unlike the other managers, no method here runs a repository validator; the
 * only check is for null or empty arguments, and ReadByName and List skip even that.
 */
using EnterpriseFramework.Client.ServiceProvider;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management;
using Common.sec;
using Common.sec.DTO;

namespace EnterpriseFramework.Security.Management
{
    internal class ViewDefinitionManagerImpl : ManagerBase, IViewDefinitionManager
    {
        public ViewDefinition Read(ViewDefinition viewDefinition)
        {
            FailNullOrEmptyArgument(viewDefinition);
            return MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<IViewDefinitionService, ViewDefinitionDTO>("Read", MapSecurityDataType.Map(viewDefinition)));
        }

        public ViewDefinition[] List()
        {
            return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IViewDefinitionService, ViewDefinitionContainer>("List"));
        }

        public void Create(ViewDefinition viewDefinition)
        {
            FailNullOrEmptyArgument(viewDefinition);
            // The service returns a long ID, which is written back into the caller's object.
            viewDefinition.ID = ServiceProvider.AnonymousCallWithResult<IViewDefinitionService, long>("Create", MapSecurityDataType.Map(viewDefinition));
        }

        public void Delete(params ViewDefinition[] viewDefinitions)
        {
            FailNullOrEmptyArgument(viewDefinitions);
            // All view definitions go to the service in one container call.
            ServiceProvider.AnonymousCall<IViewDefinitionService>("Delete", MapSecurityDataType.GetContainerFromArray(viewDefinitions));
        }

        public void Update(ViewDefinition viewDefinition, params string[]  properties)
        {
            FailNullOrEmptyArgument(viewDefinition, properties);
            ServiceProvider.AnonymousCallWithParams<IViewDefinitionService>("Update", MapSecurityDataType.Map(viewDefinition), properties);
        }

        public ViewDefinition ReadByName(string viewName, string _namespace)
        {
            // The view name and namespace are sent as given, without any check.
            return MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<IViewDefinitionService, ViewDefinitionDTO>("ReadByName", viewName, _namespace));
        }
    }
}
