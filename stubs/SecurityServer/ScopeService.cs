// Stand-in for the server's implementation of Common.sec.IScopeService (not in this code): the
// scopes of applications.
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace SecurityServer
{
    class ScopeService : StandInService, IScopeService
    {
        public ScopeDTO Read(ScopeDTO scopeDTO, ServiceContext context) => Do(() => Find(scopeDTO));

        static ScopeDTO Find(ScopeDTO scopeDTO)
        {
            var found = S.FindScope(scopeDTO);
            if (found == null) throw new FaultException("No scope " + (scopeDTO.QualifiedName ?? scopeDTO.ID.ToString()));
            return found;
        }

        public ScopeContainer List(ServiceContext context) => Do(() => new ScopeContainer { ScopeDTOLst = S.Scopes.ToList() });

        public ScopeContainer ListByApplication(ApplicationDTO applicationDTO, ServiceContext context) => Do(() =>
        {
            var application = S.FindApplication(applicationDTO);
            return new ScopeContainer { ScopeDTOLst = S.Scopes.Where(s => application != null && s.ApplicationID == application.ID).ToList() };
        });

        public void Delete(ScopeContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var scope in container.ScopeDTOLst.Select(S.FindScope).Where(s => s != null).ToList())
            {
                S.Scopes.Remove(scope);
                S.Permissions.RemoveAll(p => p.Scope != null && p.Scope.ID == scope.ID);
            }
        });

        public void Update(ServiceContext context, ScopeDTO scopeDTO, params string[] properties) => Do(() =>
            Store.Copy(scopeDTO, Find(scopeDTO), properties));

        public void Create(ScopeDTO scopeDTO, ServiceContext context) => Do(() =>
        {
            if (!S.Applications.Any(a => a.ID == scopeDTO.ApplicationID))
                throw new FaultException("No application " + scopeDTO.ApplicationID);
            if (S.Scopes.Any(s => s.ApplicationID == scopeDTO.ApplicationID && s.QualifiedName == scopeDTO.QualifiedName))
                throw new FaultException("The scope " + scopeDTO.QualifiedName + " already exists");
            scopeDTO.ID = S.NextId();
            S.Scopes.Add(scopeDTO);
        });
    }
}
