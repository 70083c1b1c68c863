/*
 * Manages scopes (list all or per application, create, read, delete, update) and exposes task and
 * role managers through get-only properties.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    public interface IScopeManager
    {
        ITaskManager Tasks { get; }
        IRoleManager Roles { get; }

        Scope[] List();
        Scope[] List(Application applicationIdOrInfo);
        void Create(Scope scope);
        void Read(Scope scopeIdOrName);
        void Delete(params Scope[] scopes);
        void Update(Scope scope, params string[] properties);

    }
}
