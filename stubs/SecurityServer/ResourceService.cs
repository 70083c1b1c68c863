// Stand-in for the server's implementation of Common.sec.IResourceService (not in this code): the
// resources of applications (class, view, workflow and use case) and their typed look-ups.
using System;
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace SecurityServer
{
    class ResourceService : StandInService, IResourceService
    {
        public ResourceContainer List(ServiceContext context) => Do(() => new ResourceContainer { ResourceDTOLst = S.Resources.ToList() });

        public ResourceContainer ListByApplication(ApplicationDTO applicationDTO, ServiceContext context) => Do(() =>
        {
            var application = S.FindApplication(applicationDTO);
            return new ResourceContainer { ResourceDTOLst = S.Resources.Where(r => application != null && r.ApplicationID == application.ID).ToList() };
        });

        public int Create(ResourceDTO resourcesDTO, ServiceContext context) => Do(() =>
        {
            if (!S.Applications.Any(a => a.ID == resourcesDTO.ApplicationID))
                throw new FaultException("No application " + resourcesDTO.ApplicationID);
            resourcesDTO.ID = S.NextId();
            S.Resources.Add(resourcesDTO);
            return resourcesDTO.ID;
        });

        public void Delete(ResourceContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var resource in container.ResourceDTOLst)
            {
                S.Resources.RemoveAll(r => r.ID == resource.ID);
                S.ResourceMembers.RemoveAll(m => m is OperationDTO && ((OperationDTO)m).ResourceID == resource.ID);
            }
        });

        public void Update(ServiceContext context, ResourceDTO resourceDTO, params string[] properties) => Do(() =>
        {
            var found = S.Resources.FirstOrDefault(r => r.ID == resourceDTO.ID);
            if (found == null) throw new FaultException("No resource " + resourceDTO.ID);
            Store.Copy(resourceDTO, found, properties);
        });

        public int[] ReadClass(string @namespace, string name, string assembly, ServiceContext context) =>
            Do(() => Read<ClassResourceDTO>(@namespace, name, r => r.Assembly == assembly));

        public int[] ReadView(string @namespace, string name, string instanceId, ServiceContext context) =>
            Do(() => Read<ViewResourceDTO>(@namespace, name, r => r.InstanceIdentifier == instanceId));

        public int[] ReadWorkflow(string @namespace, string name, string version, ServiceContext context) =>
            Do(() => Read<WorkflowResourceDTO>(@namespace, name, r => r.Version == version));

        /// <summary>The application's and the resource's IDs, or null when none matches.</summary>
        static int[] Read<T>(string @namespace, string name, Func<T, bool> matches) where T : ResourceDTO
        {
            var found = S.Resources.OfType<T>().FirstOrDefault(r => r.Namespace == @namespace && r.Name == name && matches(r));
            return found == null ? null : new[] { found.ApplicationID, found.ID };
        }
    }
}
