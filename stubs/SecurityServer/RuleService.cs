// Stand-in for the server's implementation of Common.sec.IRuleService (not in this code): the rules
// that permissions may depend on.
using System;
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace SecurityServer
{
    class RuleService : StandInService, IRuleService
    {
        public void Create(RuleDTO ruleDTO, ServiceContext context) => Do(() =>
        {
            if (S.Rules.Any(r => r.ID == ruleDTO.ID || r.Name == ruleDTO.Name))
                throw new FaultException("The rule " + ruleDTO.Name + " already exists");
            if (ruleDTO.ID == Guid.Empty) ruleDTO.ID = Guid.NewGuid();
            S.Rules.Add(ruleDTO);
        });

        public void Delete(RuleDTO ruleDTO, ServiceContext context) => Do(() =>
        {
            var rule = Find(ruleDTO);
            S.Rules.Remove(rule);
            foreach (var permission in S.Permissions.Where(p => p.Rule != null && p.Rule.ID == rule.ID)) permission.Rule = null;
        });

        public void Update(ServiceContext context, RuleDTO ruleDTO, params string[] properties) => Do(() =>
            Store.Copy(ruleDTO, Find(ruleDTO), properties));

        public RuleDTO Read(RuleDTO ruleDTO, ServiceContext context) => Do(() => Find(ruleDTO));

        public RuleContainer List(ServiceContext context) => Do(() => new RuleContainer { RuleDTOLst = S.Rules.ToList() });

        public static RuleDTO Find(RuleDTO ruleDTO)
        {
            var found = S.Rules.FirstOrDefault(r => ruleDTO.ID != Guid.Empty ? r.ID == ruleDTO.ID : r.Name == ruleDTO.Name);
            if (found == null) throw new FaultException("No rule " + (ruleDTO.Name ?? ruleDTO.ID.ToString()));
            return found;
        }
    }
}
