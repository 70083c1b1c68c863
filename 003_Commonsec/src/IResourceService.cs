/*
 * WCF contract for resources: list all or by application, create (returns an int), delete a
 * container, and update with a params list of property names. Three lookups find classes, views
 * and workflows by namespace and name plus one extra key. Each lookup returns an int array.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;



namespace Common.sec
{    // Define a service contract.

    [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
        public interface IResourceService : Common.IService2, IDisposable
        {
            [OperationContract]
            ResourceContainer List(ServiceContext context);
            [OperationContract]
            ResourceContainer ListByApplication(ApplicationDTO applicationDTO, ServiceContext context);
            [OperationContract]
            int Create(ResourceDTO resourcesDTO, ServiceContext context);
            [OperationContract]
            void Delete(Common.sec.DTO.ResourceContainer container, ServiceContext context);
            [OperationContract]
            void Update(ServiceContext context, ResourceDTO resourceDTO, params string[] properties);
            
            /// <summary>
            /// The @ prefix lets the parameter use the C# keyword namespace as its name. The extra
            /// key is the assembly for a class, the instance id for a view (compare
            /// ViewResourceDTO.InstanceIdentifier), and the version for a workflow (compare
            /// WorkflowResourceDTO.Version).
            /// </summary>
            [OperationContract]
            int[] ReadClass(string @namespace, string name, string assembly, ServiceContext context);
            [OperationContract]
            int[] ReadView(string @namespace, string name, string instanceId, ServiceContext context);
            [OperationContract]
            int[] ReadWorkflow(string @namespace, string name, string version, ServiceContext context);

        }
    
}
