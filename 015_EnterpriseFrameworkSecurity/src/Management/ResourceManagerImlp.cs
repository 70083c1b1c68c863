/*
 * Client-side resource manager that keeps the full resource list in a static cache shared by all
 * instances. The List overloads load the cache when it is empty, and ReLoadList always refreshes
 * it. Create, Delete and Update check the entity with one of the repository's validators, forward
 * the call to IResourceService, and do not update the cache. Use-case resources form a
 * parent/child hierarchy through ParentId, which Manage changes and ListResourceHierarchy reads.
 */
namespace EnterpriseFramework.Security.Management 
{
	using System;
	using System.Collections.Generic;
	using System.Web.Script.Serialization;
	using System.Linq;
	using EnterpriseFramework.Client.ServiceProvider;
	using global::Common.sec;
	using global::Common.sec.DTO;
	using EnterpriseFramework.Security.Common.Data;

	internal class ResourceManagerImlp : ManagerBase, IResourceManager
	{
		/// <summary>
		/// An empty array counts as not loaded, so if the service returns no resources it is asked
		/// again on every List call.
		/// </summary>
		private static Resource[] AllResource = null;

		private IResourceTypedReader _typedReader = new ResourceTypedReaderImpl();
		private IOperationManager _operationMng = new OperationManagerImpl();

		public IResourceTypedReader TypedReader
		{
			get { return _typedReader; }
		}

		public IOperationManager Operations
		{
			get { return _operationMng; }
		}

		public Resource[] List()
		{
			if (AllResource == null || AllResource.Length == 0)
				AllResource = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IResourceService, ResourceContainer>("List"));

			return AllResource;
		}

		public Resource[] List(Application applicationIdOrInfo)
		{
			if (AllResource == null || AllResource.Length == 0)
				AllResource = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IResourceService, ResourceContainer>("List"));

			// Only when no cached resource has this application's ID does the method check the
			// application and ask the service. For example, an application with ID 0 usually
			// matches nothing in the cache and is then looked up by the service.
			Resource[] res = AllResource.Where<Resource>(r => r.ApplicationID == applicationIdOrInfo.ID).ToArray<Resource>();
			if (res != null && res.Length != 0)
				return res;

			//else invoke service
			FailNullOrEmptyArgument(applicationIdOrInfo);
			applicationIdOrInfo.Accept(Repository.Instance.ReadValidator);

			return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IResourceService, ResourceContainer>("ListByApplication", MapSecurityDataType.Map(applicationIdOrInfo)));
		}

		public void Create(Resource resource)
		{
			FailNullOrEmptyArgument(resource);
			resource.Accept(Repository.Instance.CreationValidator);
			// The ID returned by the service is written back onto the caller's object.
			resource.ID = ServiceProvider.AnonymousCallWithResult<IResourceService, int>("Create", MapSecurityDataType.Map(resource));
		}

		public void Delete(params Resource[] resources)
		{
			FailNullOrEmptyArgument(resources);
			foreach (Resource res in resources)
				res.Accept(Repository.Instance.DeleteValidator);

			ServiceProvider.AnonymousCall<IResourceService>("Delete", MapSecurityDataType.GetContainerFromArray(resources));
		}

		public void Update(Resource resourceId, params String[] properties)
		{
			// properties names the members the service should update, for example "ParentId" as
			// passed by Manage.
			FailNullOrEmptyArgument(resourceId, properties);
			resourceId.Accept(Repository.Instance.UpdateValidator);
			ServiceProvider.AnonymousCallWithParams<IResourceService>("Update", MapSecurityDataType.Map(resourceId), properties);
		}

		/// <summary>
		/// Resources form a hierarchy through the ParentId of use-case resources: Assign makes the
		/// child point at the parent, Release clears it.
		/// </summary>
		public void Manage(ManagerAction action, Resource resourceParent, Resource resourceChild)
		{
			FailNullOrEmptyArgument(resourceParent, resourceChild);
			// resourceChild must be a UsecaseResource, otherwise this cast throws.
			var child = (UsecaseResource)resourceChild;
			// Example: Assign with a parent whose ID is 7 sets ParentId to 7; any other action
			// sets it to null.
			child.ParentId = action == ManagerAction.Assign ? (int?)resourceParent.ID : null;
			Update(child, "ParentId");
		}

		/// <summary>
		/// The resource's node first, then the nodes below it, each linked to its parents and
		/// children.
		/// </summary>
		public ResourceHierarchy[] ListResourceHierarchy(Resource resource)
		{
			FailNullOrEmptyArgument(resource);
			// The cache is reloaded on every call so that the hierarchy reflects the service's
			// current ParentId values.
			var usecases = ReLoadList().OfType<UsecaseResource>().ToArray();
			var nodes = usecases.ToDictionary(r => r.ID, r => new ResourceHierarchy(r));
			foreach (var r in usecases)
			{
				// A ParentId that points to no use-case resource links nothing, so that resource
				// has no parents in the result.
				if (r.ParentId.HasValue && nodes.ContainsKey(r.ParentId.Value))
				{
					nodes[r.ParentId.Value].AddChilds(nodes[r.ID]);
					nodes[r.ID].AddParents(nodes[r.ParentId.Value]);
				}
			}
			var result = new List<ResourceHierarchy>();
			// If the resource is not a known use case, the result is an empty array.
			if (nodes.ContainsKey(resource.ID))
				collectHierarchy(nodes[resource.ID], result);
			return result.ToArray();
		}

		/// <summary>
		/// Depth-first, with each node added before its children. Example: if A is the parent of B
		/// and B of C, A yields [A, B, C] and B yields [B, C]. The Contains check stops repeated
		/// visits, so a ParentId cycle still ends.
		/// </summary>
		private static void collectHierarchy(ResourceHierarchy node, List<ResourceHierarchy> result)
		{
			if (result.Contains(node))
				return;
			result.Add(node);
			foreach (var child in node.Childs)
				collectHierarchy(child, result);
		}

		public Resource[] ReLoadList()
		{
			AllResource = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IResourceService, ResourceContainer>("List"));
			return AllResource;
		}
	}
}
