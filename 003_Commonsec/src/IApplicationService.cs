/*
 * WCF contract for applications: read one, list all, create, delete through a container, update,
 * and find the application that owns a resource by its name. Create returns an int, and no
 * operation here declares transaction flow or fault contracts.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;
using System.Collections.Generic;

namespace Common.sec
{
        [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
        public interface IApplicationService : Common.IService2, IDisposable
        {
            [OperationContract]
            ApplicationDTO Read(ApplicationDTO applicationDTO, ServiceContext context);
            [OperationContract]
            ApplicationContainer List(ServiceContext context);
            [OperationContract]
            int Create(ApplicationDTO applicationDTO, ServiceContext context);
            [OperationContract]
            void Delete(Common.sec.DTO.ApplicationContainer container, ServiceContext context);
            /// <summary>
            /// The context comes first here because a params array must be the last parameter.
            /// Callers can therefore write property names inline, such as Update(ctx, dto, "Name",
            /// "Title").
            /// </summary>
            [OperationContract]
            void Update(ServiceContext context, ApplicationDTO applicationDTO, params string[] properties);

            [OperationContract]
            ApplicationDTO GetApplicaionByResource(string resourceName, ServiceContext context);
        }
}
