/*
 * WCF contract for view definitions: read by DTO or by view name and namespace, list all, create,
 * delete a container, and update with trailing property names. Create returns a long, where the
 * other services here return an int. The name lookup spells its parameter _namespace instead of
 * using @namespace.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;

namespace Common.sec
{

        [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
        public interface IViewDefinitionService : Common.IService2, IDisposable
        {
            [OperationContract]
            ViewDefinitionDTO Read(ViewDefinitionDTO viewDefinitionDTO, ServiceContext context);

            [OperationContract]
            ViewDefinitionDTO ReadByName(string viewName,string _namespace, ServiceContext context);

            [OperationContract]
            ViewDefinitionContainer List(ServiceContext context);

            [OperationContract]
            long Create(ViewDefinitionDTO viewDefinitionDTO, ServiceContext context);

            [OperationContract]
            void Delete(Common.sec.DTO.ViewDefinitionContainer container, ServiceContext context);

            [OperationContract]
            void Update(ServiceContext context, ViewDefinitionDTO viewDefinitionDTO, params string[] properties);
        }
    
}
