/*
 * Looks up a typed resource by its identifying fields through IResourceService. Each Try method
 * checks those fields and asks the service. When a match is found it copies the application ID and
 * resource ID onto the same object, and it returns whether a match was found. When nothing
 * matches, the object is left unchanged.
 */
namespace EnterpriseFramework.Security.Management
{
	using System;
	using System.Linq;
	using global::Common.sec.DTO;
	using System.Web.Script.Serialization;
	using EnterpriseFramework.Client.ServiceProvider;
	using global::Common.sec;
	using EnterpriseFramework.Security.Common.Data;

	internal class ResourceTypedReaderImpl : IResourceTypedReader
	{
		/// <summary>
		/// The Try methods read the result as [applicationId, resourceId], and a null result means
		/// no match.
		/// </summary>
		private int[] ReadClass(string @namespace, string name, string assembly)
		{
			return ServiceProvider.AnonymousCallWithResult<IResourceService, int[]>("ReadClass", @namespace, name, assembly);
		}

		private int[] ReadView(string @namespace, string name, string instanceId)
		{
			return ServiceProvider.AnonymousCallWithResult<IResourceService, int[]>("ReadView", @namespace, name, instanceId);
		}

		private int[] ReadWorkflow(string @namespace, string name, string version)
		{
			return ServiceProvider.AnonymousCallWithResult<IResourceService, int[]>("ReadWorkflow", @namespace, name, version);
		}

		/// <summary>
		/// A class resource is identified by its namespace, name and assembly.
		/// </summary>
		public bool TryReadClass(ClassResource res)
		{
			Validator.ArgumentNullCheck.IfNullFail(res);
			Validator.ArgumentNullCheck.IfEmptyFail(res.Assembly);
			Validator.ArgumentNullCheck.IfEmptyFail(res.Name);
			Validator.ArgumentNullCheck.IfEmptyFail(res.Namespace);
			int[] result = ReadClass(res.Namespace, res.Name, res.Assembly);
			if (result != null)
			{
				// Example: a result of [3, 42] sets ApplicationID to 3 and ID to 42.
				res.ApplicationID = result[0];
				res.ID = result[1];
			}
			return result != null;
		}

		/// <summary>
		/// A view resource is identified by its namespace, name and instance identifier.
		/// </summary>
		public bool TryReadView(ViewResource res)
		{
			Validator.ArgumentNullCheck.IfNullFail(res);
			Validator.ArgumentNullCheck.IfEmptyFail(res.Name);
			Validator.ArgumentNullCheck.IfEmptyFail(res.Namespace);
			Validator.ArgumentNullCheck.IfEmptyFail(res.InstanceIdentifier);
			int[] result = ReadView(res.Namespace, res.Name, res.InstanceIdentifier);

			if (result != null)
			{
				res.ApplicationID = result[0];
				res.ID = result[1];
			}
			return result != null;
		}

		/// <summary>
		/// A workflow resource is identified by its namespace, name and version.
		/// </summary>
		public bool TryReadWorkflow(WorkflowResource res)
		{
			Validator.ArgumentNullCheck.IfNullFail(res);
			Validator.ArgumentNullCheck.IfEmptyFail(res.Name);
			Validator.ArgumentNullCheck.IfEmptyFail(res.Namespace);
			Validator.ArgumentNullCheck.IfEmptyFail(res.Version);
			int[] result = ReadWorkflow(res.Namespace, res.Name, res.Version);
			if (result != null)
			{
				res.ApplicationID = result[0];
				res.ID = result[1];
			}
			return result != null;
		}

		/// <summary>
		/// The service reads use cases only in its full list, so the one with the same namespace
		/// and name is taken from there. On success it sets ApplicationID, ID and ParentId on res.
		/// </summary>
		public bool TryReadUsecase(UsecaseResource res)
		{
			Validator.ArgumentNullCheck.IfNullFail(res);
			Validator.ArgumentNullCheck.IfEmptyFail(res.Name);
			Validator.ArgumentNullCheck.IfEmptyFail(res.Namespace);
			// The full list is fetched from the service on every call, without using
			// ResourceManagerImlp's cache. Namespace and name must match exactly, and the first
			// match wins.
			var found = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IResourceService, ResourceContainer>("List"))
				.OfType<UsecaseResource>().FirstOrDefault(r => r.Namespace == res.Namespace && r.Name == res.Name);
			if (found != null)
			{
				res.ApplicationID = found.ApplicationID;
				res.ID = found.ID;
				res.ParentId = found.ParentId;
			}
			return found != null;
		}
	}
}
