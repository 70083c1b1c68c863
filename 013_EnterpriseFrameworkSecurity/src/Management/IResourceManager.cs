/*
 * Manages resources: lists them all or per application, creates, deletes and updates them, and
 * assigns or releases parent-child links through Manage, with ListResourceHierarchy reading those
 * links back. Operation and typed-reading managers are reached through its get-only properties.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    public interface IResourceManager
    {
        IOperationManager Operations { get; }
        IResourceTypedReader TypedReader { get; }

        Resource[] List();
        Resource[] List(Application applicationIdOrInfo);
        void Create(Resource resource);
        void Delete(params Resource[] resource);
        void Update(Resource resourceId, params string[] properties);

        void Manage(ManagerAction action, Resource resourceParent, Resource resourceChild);
        ResourceHierarchy[] ListResourceHierarchy(Resource resource);
        Resource[] ReLoadList();
    }
}
