/*
 * Manages scopes on the client: each method checks its input, maps the Scope or Application to a
 * DTO with MapSecurityDataType and forwards one call to IScopeService through ServiceProvider, and
 * Read writes the result back into the caller's object. Each instance also creates its own role
 * and task managers and exposes them as Roles and Tasks.
 */
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management.Validator;
using EnterpriseFramework.Client.ServiceProvider;

namespace EnterpriseFramework.Security.Management
{
    internal class ScopeManagerImpl : ManagerBase, IScopeManager
    {
        #region IScopeManager Members

        /// <summary>
        /// An ID of 0 means the scope is looked up by name, so QualifiedName must be set and
        /// ApplicationID must not be its default value; with a nonzero ID those checks are skipped.
        /// </summary>
        public void Read(Scope scopeIdOrName)
        {
            if (scopeIdOrName.ID == 0)
            {
                ArgumentNullCheck.IfNullOrEmptyFail(scopeIdOrName.QualifiedName);
                ArgumentNullCheck.IfDefaultFail(scopeIdOrName.ApplicationID);
            }
            
            // What was read is written into the caller's Scope.
            var read = MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<global::Common.sec.IScopeService,global::Common.sec.DTO.ScopeDTO>("Read", new object[] { MapSecurityDataType.Map(scopeIdOrName) }));
            scopeIdOrName.ID = read.ID;
            scopeIdOrName.ApplicationID = read.ApplicationID;
            scopeIdOrName.QualifiedName = read.QualifiedName;
            scopeIdOrName.Title = read.Title;
            scopeIdOrName.Description = read.Description;
        }

        public Scope[] List()
        {
            return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<global::Common.sec.IScopeService,global::Common.sec.DTO.ScopeContainer>("List", new object[0]));
        }

        public Scope[] List(Application applicationIdOrInfo)
        {
            FailNullOrEmptyArgument(applicationIdOrInfo);
            applicationIdOrInfo.Accept(Repository.Instance.ReadValidator);
            
            return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<global::Common.sec.IScopeService,global::Common.sec.DTO.ScopeContainer>("ListByApplication", new object[] { MapSecurityDataType.Map(applicationIdOrInfo) }));
        }

        /// <summary>
        /// Title defaults to QualifiedName before the CreationValidator runs; no ID is set on the
        /// client here.
        /// </summary>
        public void Create(Scope scope)
        {
            FailNullOrEmptyArgument(scope);
            if (scope.Title == null)
                scope.Title = scope.QualifiedName;
            scope.Accept(Repository.Instance.CreationValidator);

            ServiceProvider.AnonymousCall<global::Common.sec.IScopeService>("Create", new object[] { MapSecurityDataType.Map(scope) });
        }

        /// <summary>
        /// Every scope passes the DeleteValidator before the one Delete call that sends them all as
        /// a container.
        /// </summary>
        public void Delete(params Scope[] scopes)
        {
            FailNullOrEmptyArgument(scopes);
            foreach (Scope scope in scopes)
            {
                scope.Accept(Repository.Instance.DeleteValidator);
            }
           
            ServiceProvider.AnonymousCall<global::Common.sec.IScopeService>("Delete", new object[] { MapSecurityDataType.GetContainerFromArray(scopes) });
        }

        public void Update(Scope scope, params string[] properties)
        {
            FailNullOrEmptyArgument(scope, properties);
            scope.Accept(Repository.Instance.UpdateValidator);
            
            ServiceProvider.AnonymousCallWithParams<global::Common.sec.IScopeService>("Update", new object[] { MapSecurityDataType.Map(scope), properties });
        }

        /// <summary>
        /// Field initializers run at construction, so _roleMng is set before this getter can be
        /// used even though it is declared below.
        /// </summary>
        public IRoleManager Roles { get { return _roleMng; } }
        private ITaskManager _taskMng = new TaskManagerImpl();
        public ITaskManager Tasks { get { return _taskMng; } }
        private IRoleManager _roleMng = new RoleManagerImpl();
        #endregion
    }
}
