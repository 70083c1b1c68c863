/*
 * WCF contract for scopes: read, list all or by application, delete a container, update with
 * trailing property names, and create. Create returns nothing. No member declares transaction flow
 * or fault contracts.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;



namespace Common.sec
{

        [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
        public interface IScopeService : Common.IService2, IDisposable
        {
            [OperationContract]
            ScopeDTO Read(ScopeDTO scopeDTO, ServiceContext context);
            [OperationContract]
            ScopeContainer List(ServiceContext context);
            [OperationContract]
            ScopeContainer ListByApplication(ApplicationDTO applicationDTO, ServiceContext context);
            [OperationContract]
            void Delete(Common.sec.DTO.ScopeContainer container, ServiceContext context);
            [OperationContract]
            void Update(ServiceContext context, ScopeDTO scopeDTO, params string[] properties);

            [OperationContract]
            void Create(ScopeDTO scopeDTO, ServiceContext context);

        }
    

}
