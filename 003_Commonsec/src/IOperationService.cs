/*
 * WCF contract for operations: read, list all, list those of one resource, create (returns an
 * int), delete a container of them, and update. Update puts the context first so the property
 * names can be a trailing params array. No member declares transaction flow or fault contracts.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;
using System.Collections.Generic;

namespace Common.sec
{

    [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
        public interface IOperationService : Common.IService2, IDisposable
        {
            [OperationContract]
            OperationDTO Read(OperationDTO operationDTO, ServiceContext context);
            [OperationContract]
            OperationContainer List(ServiceContext context);
            [OperationContract]
            OperationContainer ListByResource(ResourceDTO resourceDTO, ServiceContext context);
            [OperationContract]
            int Create(OperationDTO operationDTO, ServiceContext context);
            [OperationContract]
            void Delete(Common.sec.DTO.OperationContainer container, ServiceContext context);
            [OperationContract]
            void Update(ServiceContext context, OperationDTO operationDTO, params string[] properties);
        }
    
}
