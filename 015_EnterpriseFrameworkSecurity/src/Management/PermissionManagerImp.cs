/*
 * Client-side permission management: each method checks its arguments and forwards the call by
 * operation name to the remote IPermissionService through ServiceProvider. MapSecurityDataType
 * converts the arguments to service types and turns the returned containers back into arrays. Most
 * methods then write their inputs and results to the shared file logger. CheckPermission is the
 * exception: it filters the rows held by PermissionCache rather than calling the service. It also
 * uses the Repository singleton to look up applications and to get the validator for rules.
 */
namespace EnterpriseFramework.Security.Management 
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Web.Script.Serialization;
	using EnterpriseFramework.Client.ServiceProvider;
	using EnterpriseFramework.Security.Common;
	using EnterpriseFramework.Security.Common.Data;
	using EnterpriseFramework.Security.Management.Validator;
	using global::Common.sec;
	using global::Common.sec.DTO;

	internal class PermissionManagerImp : IPermissionManager
	{
		/// <summary>
		/// An application with ID 0 must be identified by Name, Namespace and Version, and an actor
		/// with an empty Guid must carry a QualifiedName; otherwise the IDs alone identify them.
		/// Both go to the service's "ListWithCondition".
		/// </summary>
		public Permission[] List(Actor actorIdOrName, Application applicationIdOrAddress)
		{
			Validator.ArgumentNullCheck.IfNullFail(actorIdOrName);
			Validator.ArgumentNullCheck.IfNullFail(applicationIdOrAddress);

			if (applicationIdOrAddress.ID == 0)
			{
				Validator.ArgumentNullCheck.IfNullOrEmptyFail(applicationIdOrAddress.Name);
				Validator.ArgumentNullCheck.IfNullOrEmptyFail(applicationIdOrAddress.Namespace);
				Validator.ArgumentNullCheck.IfNullOrEmptyFail(applicationIdOrAddress.Version);
			}

			if (actorIdOrName.ID == Guid.Empty)
				Validator.ArgumentNullCheck.IfNullOrEmptyFail(actorIdOrName.QualifiedName);

			Permission[] res = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IPermissionService, PermissionContainer>("ListWithCondition", MapSecurityDataType.Map(actorIdOrName), MapSecurityDataType.Map(applicationIdOrAddress)));

			// Only the actor is logged as input; the application is left out of the log.
			SecurityLoggerFactory.FileLogger.LogToFile(new List<object>() { actorIdOrName }, res.ToList<object>(), "List");

			return res;
		}
		/// <summary>
		/// Returns every permission known to the service, with no filter and no validation.
		/// </summary>
		public Permission[] List()
		{
			Permission[] res = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IPermissionService, PermissionContainer>("List"));

			SecurityLoggerFactory.FileLogger.LogToFile(new List<object>(), res.ToList<object>(), "List");

			return res;
		}
		/// <summary>
		/// This and the next three overloads map their single filter and call the matching
		/// "ListBy…" operation without checking it first.
		/// </summary>
		public Permission[] List(Actor actor)
		{
			Permission[] res = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IPermissionService, PermissionContainer>("ListByActor", MapSecurityDataType.Map(actor)));

			SecurityLoggerFactory.FileLogger.LogToFile(new List<object>() { actor }, res.ToList<object>(), "List");

			return res;
		}
		public Permission[] List(Office office)
		{
			Permission[] res = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IPermissionService, PermissionContainer>("ListByOffice", MapSecurityDataType.Map(office)));

			SecurityLoggerFactory.FileLogger.LogToFile(new List<object>() { office }, res.ToList<object>(), "List");

			return res;
		}
		public Permission[] List(Operation operation)
		{
			Permission[] res = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IPermissionService, PermissionContainer>("ListByOperation", MapSecurityDataType.Map(operation)));

			SecurityLoggerFactory.FileLogger.LogToFile(new List<object>() { operation }, res.ToList<object>(), "List");

			return res;

		}
		public Permission[] List(Scope scope)
		{
			Permission[] res = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IPermissionService, PermissionContainer>("ListByScope", MapSecurityDataType.Map(scope)));

			SecurityLoggerFactory.FileLogger.LogToFile(new List<object>() { scope }, res.ToList<object>(), "List");

			return res;
		}

		/// <summary>
		/// Answers from the cached permission rows. Resources with ID 0 and every operation are
		/// checked first; the lookup then matches rows on office, application ID and scope name,
		/// and on resource name and operation signature.
		/// </summary>
		public PermissionResult[] CheckPermission(long officeId, String scopeName, Application applicationId, Resource[] resourceIds, Operation[] operationIds)
		{
			String viewInstanceIdentifier = null;
			String workflowVersion = null;
			String assemblyName = null;

			Validator.ArgumentNullCheck.IfNullOrEmptyFail(scopeName);
			Validator.ArgumentNullCheck.IfNullFail(applicationId);
			Validator.ArgumentNullCheck.IfNullFail(resourceIds);
			Validator.ArgumentNullCheck.IfNullFail(operationIds);
			// The null check above lets a null array through to this line, which also rejects an
			// empty array, so at least one operation is required. resourceIds is only
			// null-checked, so an empty resource array passes and the cache lookup then matches
			// nothing.
			Validator.ArgumentNullCheck.IfNullOrEmptyFail(operationIds);

			//if application is new application then application has empty id, so we have to check dupplication by other attributes like name, namespace and version
			if (applicationId.ID == 0)
			{
				Validator.ArgumentNullCheck.IfNullOrEmptyFail(applicationId.Name);
				Validator.ArgumentNullCheck.IfNullOrEmptyFail(applicationId.Namespace);
				Validator.ArgumentNullCheck.IfNullOrEmptyFail(applicationId.Version);
				// The cached rows hold the application's ID, so it is read by its identity.
				applicationId = Repository.Instance.Applications.Read(applicationId);
			}

			//Check resource
			foreach (Resource res in resourceIds)
			{
				// Null entries and resources that already have an ID are skipped, so only new
				// resources must carry a Name and Namespace.
				if (res != null && res.ID == 0)
				{
					Validator.ArgumentNullCheck.IfNullOrEmptyFail(res.Name);
					Validator.ArgumentNullCheck.IfNullOrEmptyFail(res.Namespace);

					// A class resource's Assembly is not checked, whereas a view resource needs an
					// InstanceIdentifier and a workflow resource needs a Version.
					if (res is ClassResource)
					{
						assemblyName = (res as ClassResource).Assembly;
					}
					else if (res is ViewResource)
					{
						Validator.ArgumentNullCheck.IfNullOrEmptyFail((res as ViewResource).InstanceIdentifier);
						viewInstanceIdentifier = (res as ViewResource).InstanceIdentifier;
					}
					else if (res is WorkflowResource)
					{
						Validator.ArgumentNullCheck.IfNullOrEmptyFail((res as WorkflowResource).Version);
						workflowVersion = (res as WorkflowResource).Version;
					}
				}
			}

			//Check Operations
			foreach (Operation operation in operationIds)
			{
				Validator.ArgumentNullCheck.IfNullOrEmptyFail(operation.Name);
				Validator.ArgumentNullCheck.IfDefaultFail(operation.Type);
			}

			// Resources are matched by Name alone and operations by Signature alone, so namespaces
			// and resource types play no part in the lookup.
			List<String> resourceNames = resourceIds.Select<Resource, string>(itm => itm.Name).ToList();
			List<String> operationSignatures = operationIds.Select<Operation, String>(itm => itm.Signature).ToList();

			bool isContactPermission = true;
			if (isContactPermission == true)
			{
				// Example: office 5, application ID 2, scope "Main", resource "Orders" and
				// signature "Read". This returns every cached row with those three keys whose
				// ResourceName is "Orders" and whose OperationSignature is "Read". The result is
				// an empty array if no row matches.
				PermissionResult[] result = PermissionCache.Instance.GetContainer()
				.Where(a => a.OfficeId == officeId && a.AppliacationId == applicationId.ID && a.ScopeName == scopeName &&
				resourceNames.Any(itm => itm == a.ResourceName)
				&& operationSignatures.Any(itm => itm == a.OperationSignature)).ToArray<PermissionResult>();


				// The logged inputs are the resources, then the operations, then the office ID as
				// text, the scope name and the application.
				List<object> inputs = new List<object>();
				inputs.AddRange(resourceIds);
				inputs.AddRange(operationIds);
				inputs.AddRange(new List<object>() { officeId.ToString(), scopeName, applicationId });

				SecurityLoggerFactory.FileLogger.LogToFile(inputs, result.ToList<object>(), "CheckPermission");

				return result;
			}
			else
			{
				// Service-side variant of the same lookup, keyed by the application's numeric ID.
				return GetResourcePermissionResult(officeId, applicationId.ID, scopeName, resourceNames, operationSignatures);
			}
		}
		public PermissionResult[] GetHierarchyPermissionOfActor(User user)
		{
			Validator.ArgumentNullCheck.IfNullFail(user);
			// The user is mapped and sent as the whole argument, and the service returns the
			// permission results for that actor's hierarchy.
			PermissionResult[] res = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IPermissionService, PermissionResultContainer>("GetHierarchyPermissionOfActor", MapSecurityDataType.Map(user)));

			SecurityLoggerFactory.FileLogger.LogToFile(new List<object>() { user }, res.ToList<object>(), "GetHierarchyPermissionOfActor");

			return res;
		}
		/// <summary>
		/// The user is not a parameter: it is taken from PermissionCache's current user. There is
		/// no validation and no logging here.
		/// </summary>
		public PermissionResult[] GetResourcePermissionResult(long officeId, int applicationId, String scopeName, System.Collections.Generic.IList<String> resourceNames, System.Collections.Generic.IList<String> operationNames)
		{
			PermissionResult[] res = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IPermissionService, PermissionResultContainer>("GetResourcePermissionResult", MapSecurityDataType.Map(PermissionCache.Instance.GetUser()), officeId, applicationId, scopeName, resourceNames, operationNames));
			return res;
		}
		public bool GetResourcePermission(User userId, int applicationId, string resourceName)
		{
			// Fetches every permission result for the user from the service and filters them
			// locally.
			List<PermissionResultDTO> permissions = ServiceProvider.AnonymousCallWithResult<IPermissionService, List<PermissionResultDTO>>("GetResourcePermissionResults", MapSecurityDataType.Map(userId));
			// The office is ignored, so the first row for this resource name and application ID
			// decides the answer; no matching row means false.
			var result = permissions.Where(p => p.ResourceName == resourceName && p.AppliacationId == applicationId).FirstOrDefault();
			if (result == null)
				return false;
			else
				return result.Access.Value;
		}

		public void CreatePermission(IPermissionRecord perm)
		{
			// Member must have a non-zero ID. An actor with an empty Guid needs a QualifiedName,
			// and a scope with ID 0 needs a QualifiedName and a non-default ApplicationID.
			Validator.ArgumentNullCheck.IfNullFail(perm);
			Validator.ArgumentNullCheck.IfNullFail(perm.Actor);
			Validator.ArgumentNullCheck.IfNullFail(perm.Member);
			Validator.ArgumentNullCheck.IfNullFail(perm.Scope);
			if (perm.Actor.ID == Guid.Empty)
			{
				Validator.ArgumentNullCheck.IfNullOrEmptyFail(perm.Actor.QualifiedName);
			}
			Validator.ArgumentNullCheck.IfTrueFail(perm.Member.ID == 0);
			if (perm.Scope.ID == 0)
			{
				Validator.ArgumentNullCheck.IfNullOrEmptyFail(perm.Scope.QualifiedName);
				Validator.ArgumentNullCheck.IfDefaultFail(perm.Scope.ApplicationID);
			}
			// The ID the service gave is written onto the caller's object. The logged record is the
			// one returned by the service.
			var created = MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<IPermissionService, PermissionDTO>("CreatePermission", MapSecurityDataType.Map(perm as Permission)));
			perm.PermissionID = created.PermissionID;
			SecurityLoggerFactory.FileLogger.LogToFile(new List<object>() { created }, new List<object>(), "CreatePermission");
		}

		/// <summary>
		/// All permissions are validated before the service is called, so one invalid entry fails
		/// the whole batch and nothing is sent. Each entry needs a PermissionID. An entry with no
		/// Access value must have a Rule, which is checked by the repository's ReadValidator.
		/// </summary>
		public void ChangePermissionAccess(params Permission[] permissions)
		{
			foreach (Permission p in permissions)
			{
				Validator.ArgumentNullCheck.IfTrueFail(p.PermissionID == 0);
				if (!p.Access.HasValue)
				{
					Validator.ArgumentNullCheck.IfNullFail(p.Rule);
					p.Rule.Accept(Repository.Instance.ReadValidator);
				}
			}

			// The whole batch goes to the service in a single container call.
			ServiceProvider.AnonymousCall<IPermissionService>("ChangePermissionAccess", MapSecurityDataType.GetContainerFromArray(permissions));

			// Logging happens after the call, so a call that throws leaves no log entry.
			SecurityLoggerFactory.FileLogger.LogToFile(permissions.ToList<object>(), new List<object>(), "ChangePermissionAccess");
		}

		/// <summary>
		/// Uses the same per-entry checks as ChangePermissionAccess, then sends the whole batch to
		/// the service's "DeletePermission" in one call.
		/// </summary>
		public void DeletePermission(params Permission[] permissions)
		{
			foreach (Permission p in permissions)
			{
				Validator.ArgumentNullCheck.IfTrueFail(p.PermissionID == 0);
				if (!p.Access.HasValue)
				{
					Validator.ArgumentNullCheck.IfNullFail(p.Rule);
					p.Rule.Accept(Repository.Instance.ReadValidator);
				}
			}

			ServiceProvider.AnonymousCall<IPermissionService>("DeletePermission", MapSecurityDataType.GetContainerFromArray(permissions));

			SecurityLoggerFactory.FileLogger.LogToFile(permissions.ToList<object>(), new List<object>(), "DeletePermission");
		}

		/// <summary>
		/// Like the overload without an office, but a row must also match officeId. The first row
		/// matching office, resource name and application ID decides the answer, and no matching
		/// row means false.
		/// </summary>
		public bool GetResourcePermission(long officeId, User user, int applicationId, string resourceName)
		{
			List<PermissionResultDTO> permissions = ServiceProvider.AnonymousCallWithResult<IPermissionService, List<PermissionResultDTO>>("GetResourcePermissionResults", MapSecurityDataType.Map(user));
			var result = permissions.Where(p => p.OfficeId == officeId && p.ResourceName == resourceName && p.AppliacationId == applicationId).FirstOrDefault();
			if (result == null)
				return false;
			else
				return result.Access.Value;
		}
	}
}
