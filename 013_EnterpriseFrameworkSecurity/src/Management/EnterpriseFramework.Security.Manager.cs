/*
 * Contracts for the security repository and its managers. IRepository is the entry point and
 * exposes the application, permission, user-group and rule managers. IApplicationManager in turn
 * exposes the resource and scope managers, so callers reach every subsystem through one object.
 * Most managers follow a List, Read, Create, Update, Delete shape, and Delete and several other
 * methods take params arrays so that one call can handle many entities.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Common;
namespace EnterpriseFramework.Security.Management
{
    public interface IApplicationManager
    {
        Application[] List();
        Application Read(Application applicationIdOrInfo);
        void Create(Application application);
        void Delete(params Application[] applications);
        void Update(Application application, params string[] properties);
        IResourceManager Resources { get; }
        IScopeManager Scopes { get; }
        Application GetApplicaionByResource(string resourceName);
    }
    public interface IOfficeManager
    {
        void Create(Office office);
        void Delete(params Office[] offices);
        void Update(Office office);
        void Read(Office officeId);
        Office[] GetList(bool FilterInActiveOffices);
        Office[] GetList(User userId, bool FilterInActiveOffices);
        /// <summary>
        /// The two Manage overloads link users and offices in either direction, one office with
        /// many users or one user with many offices. ManagerAction chooses what is done with the
        /// link.
        /// </summary>
        void Manage(ManagerAction action, Office office, params User[] users);
        void Manage(ManagerAction action, User user, params Office[] officeId);
        User[] GetUserListByOffice(Office officeID);
    }
    public interface IOperationManager
    {
        Operation[] List();
        Operation[] List(Resource resourceIdOrInfo);
        void Create(params Operation[] operations);
        void Delete(params Operation[] operations);
        void Update(Operation operation, params string[] properties);
        void Read(Operation operationIdOrInfo );
    }
    public interface IPermissionManager
    {
        Permission[] List(Actor actorIdOrName, Application applicationIdOrAddress);
        Permission[] List();
        Permission[] List(Actor actor);
        Permission[] List(Office office);
        Permission[] List(Operation operation);
        Permission[] List(Scope scope);
        /// <summary>
        /// CheckPermission and GetResourcePermissionResult return arrays of PermissionResult.
        /// GetResourcePermission reduces the answer to a single Boolean and comes with or without
        /// an office id.
        /// </summary>
        PermissionResult[] CheckPermission(long officeId, string scopeName,
                                           Application applicationId, Resource[] resourceIds, Operation[] operationIds);
        PermissionResult[] GetHierarchyPermissionOfActor(User user);

        void CreatePermission(IPermissionRecord perm);
        void ChangePermissionAccess(params Permission[] permissions);
        void DeletePermission(params Permission[] permissions);
        PermissionResult[] GetResourcePermissionResult(long officeId, int applicationId, string scopeName, IList<string> resourceNames, IList<string> operationNames);
        bool GetResourcePermission(User user , int applicationId, string resourceName);
        bool GetResourcePermission(long officeId, User user, int applicationId, string resourceName);
    }
    public interface IRepository
    {
        IApplicationManager Applications { get; }
        IPermissionManager Permissions { get; }
        IUserGroupManager UserGroupDirectory { get;}
        IRuleManager RuleDirectory { get; }
    }
}
