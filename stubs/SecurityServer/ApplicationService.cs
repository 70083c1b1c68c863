// Stand-in for the server's implementation of Common.sec.IApplicationService (not in this code):
// applications, each shown with its "Default" scope when it has one.
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace SecurityServer
{
    class ApplicationService : StandInService, IApplicationService
    {
        public ApplicationDTO Read(ApplicationDTO applicationDTO, ServiceContext context) => Do(() => WithScope(S.FindApplication(applicationDTO)));

        public ApplicationContainer List(ServiceContext context) =>
            Do(() => new ApplicationContainer { ApplicationDTOLst = S.Applications.Select(WithScope).ToList() });

        public int Create(ApplicationDTO applicationDTO, ServiceContext context) => Do(() =>
        {
            if (S.Applications.Any(a => a.Name == applicationDTO.Name && a.Namespace == applicationDTO.Namespace && a.Version == applicationDTO.Version))
                throw new FaultException("The application " + applicationDTO.Name + " already exists");
            applicationDTO.ID = S.NextId();
            applicationDTO.DefaultScope = null;
            S.Applications.Add(applicationDTO);
            return applicationDTO.ID;
        });

        public void Delete(ApplicationContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var application in container.ApplicationDTOLst)
                S.Applications.RemoveAll(a => a.ID == application.ID);
        });

        public void Update(ServiceContext context, ApplicationDTO applicationDTO, params string[] properties) => Do(() =>
        {
            var found = S.Applications.FirstOrDefault(a => a.ID == applicationDTO.ID);
            if (found == null) throw new FaultException("No application " + applicationDTO.ID);
            Store.Copy(applicationDTO, found, properties);
        });

        public ApplicationDTO GetApplicaionByResource(string resourceName, ServiceContext context) => Do(() =>
        {
            var resource = S.Resources.FirstOrDefault(r => r.Name == resourceName);
            return resource == null ? null : WithScope(S.Applications.FirstOrDefault(a => a.ID == resource.ApplicationID));
        });

        static ApplicationDTO WithScope(ApplicationDTO application)
        {
            if (application != null)
                application.DefaultScope = S.Scopes.FirstOrDefault(s => s.ApplicationID == application.ID && s.IsDefault);
            return application;
        }
    }
}
