/*
 * Client-side manager for applications. It forwards create, read, update, delete and list requests
 * to IApplicationService through ServiceProvider and maps between Application objects and DTOs
 * with MapSecurityDataType. A static list shared by every instance holds the applications returned
 * by List and Read. Read answers from that list by name first, while Delete and Update drop the
 * affected entries so that a later Read fetches fresh data. Create, Read, Update and Delete pass
 * their argument through a repository validator before calling the service.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Client.ServiceProvider;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management;
using Common.sec;
using Common.sec.DTO;

namespace EnterpriseFramework.Security.Management
{
    internal class ApplicationManagerImlp : ManagerBase, IApplicationManager
    {
        private IResourceManager _resMng = new ResourceManagerImlp();
        private IScopeManager _scopeMng = new ScopeManagerImpl();

        /// <summary>
        /// Static, so the cache is shared by all instances of this manager and lasts for the
        /// process.
        /// </summary>
        private static IList<Application> visitedApplications = new List<Application>();

        public Application Read(Application applicationIdOrInfo)
        {
            // An empty cache is first filled with the full list. For example, if Update removed
            // the only cached entry, the next Read fetches every application again.
            if (visitedApplications.Count == 0)
                List();
            // Cached entries are matched by Name only, and the first match wins if duplicates
            // exist.
            Application res = visitedApplications.FirstOrDefault<Application>(app => app.Name == applicationIdOrInfo.Name);
            if (res != null)
                return res;

            FailNullOrEmptyArgument(applicationIdOrInfo);
            applicationIdOrInfo.Accept(Repository.Instance.ReadValidator);
            Application applicationNeeded = MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<IApplicationService, ApplicationDTO>("Read", MapSecurityDataType.Map(applicationIdOrInfo)));
            // A result fetched from the service is added even if an entry with the same name
            // already exists; none is added when the service finds no application.
            if (applicationNeeded != null)
                visitedApplications.Add(applicationNeeded);
            return applicationNeeded;
        }

        public Application[] List()
        {
            Application[] apps = MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IApplicationService, ApplicationContainer>("List"));
            // Every call appends, even applications already cached, so repeated calls leave
            // duplicate entries.
            foreach (Application app in apps)
            {
                visitedApplications.Add(app);
            }
            return apps;
        }

        public void Create(Application application)
        {
            FailNullOrEmptyArgument(application);
            application.Accept(Repository.Instance.CreationValidator);
            // The new application is not added to the cache; the ID returned by the service is
            // written back into the caller's object.
            application.ID = ServiceProvider.AnonymousCallWithResult<IApplicationService, int>("Create", MapSecurityDataType.Map(application));
        }

        public void Delete(params Application[] applications)
        {
            FailNullOrEmptyArgument(applications);
            // All applications are validated before the single batched service call.
            foreach (Application app in applications)
                app.Accept(Repository.Instance.DeleteValidator);
            ServiceProvider.AnonymousCall<IApplicationService>("Delete", MapSecurityDataType.GetContainerFromArray(applications));
            // Cache entries are removed only after the service call has returned.
            foreach (Application app in applications)
                removeVisitedApplication(app);
        }

        public void Update(Application applicationDTO, params string[]  properties)
        {
            FailNullOrEmptyArgument(applicationDTO, properties);
            applicationDTO.Accept(Repository.Instance.UpdateValidator);
            ServiceProvider.AnonymousCallWithParams<IApplicationService>("Update", MapSecurityDataType.Map(applicationDTO), properties);
            // Dropping the cached copy makes the next Read return the updated data instead of the
            // stale entry.
            removeVisitedApplication(applicationDTO);
        }

        public IResourceManager Resources
        {
            get { return _resMng; }
        }

        public IScopeManager Scopes
        {
            get { return _scopeMng; }
        }

        public Application GetApplicaionByResource(string resourceName)
        {
            // This lookup neither reads nor fills the cache.
            return MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<IApplicationService, ApplicationDTO>("GetApplicaionByResource", resourceName));
        }

        private static void removeVisitedApplication(Application application)
        {
            // An entry matching either the name or the ID is removed. The query is copied with
            // ToList so the list is not changed while it is being enumerated.
            foreach (Application cached in visitedApplications.Where(a => a.Name == application.Name || a.ID == application.ID).ToList())
                visitedApplications.Remove(cached);
        }

        private int[] createApplicationIds(List<Application> list)
        {
            List<int> appIds = new List<int>();

            foreach (Application app in list)
                appIds.Add(app.ID);

            return appIds.ToArray();
        }
    }
}
