/*
 * WCF contract for rules: create, delete, update with a params list of property names, read, and
 * list all. Delete takes a single RuleDTO rather than a container, unlike most services here, and
 * Create returns nothing.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;

namespace Common.sec
{
    // Define a service contract.
    [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
        public interface IRuleService : Common.IService2, IDisposable
        {
            [OperationContract]
            void Create(RuleDTO ruleDTO, ServiceContext context);

            [OperationContract]
            void Delete(RuleDTO ruleDTO, ServiceContext context);

            [OperationContract]
            void Update(ServiceContext context, RuleDTO ruleDTO, params string[] properties);

            [OperationContract]
            RuleDTO Read(RuleDTO ruleDTO, ServiceContext context);

            [OperationContract]
            RuleContainer List(ServiceContext context);

        }

    
}
