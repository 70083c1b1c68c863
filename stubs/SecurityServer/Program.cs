// Stand-in for the security services' server program (not in this code): hosts the eleven
// Common.sec contracts over net.tcp on localhost until Enter, each at its own port from the
// configured BasePort on (Mono's net.tcp listeners share no port), with
// the channel behaviors the clients' ChannelProvider adds (compressed messages, known DTO types).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using Common.sec;
using WcfUtils.CommonUtils;
using WcfUtils.MessageCompression;

namespace SecurityServer
{
    public class SecurityServerHost
    {
        readonly List<ServiceHost> _hosts = new List<ServiceHost>();

        public static void Main(string[] args)
        {
            var host = new SecurityServerHost();
            var basePort = int.Parse(ConfigurationManager.AppSettings["BasePort"]);
            host.Start(basePort);
            Console.WriteLine("Security services stand-in has started on localhost, ports {0}-{1}", basePort, basePort + 10);
            Console.ReadLine();
            host.Stop();
        }

        public void Start(int basePort)
        {
            var knownTypes = new KnownTypeResolver().GetAllKnownTypes();
            Open<IActorService>(new ActorService(), basePort + 0, knownTypes);
            Open<IApplicationService>(new ApplicationService(), basePort + 1, knownTypes);
            Open<IOperationService>(new OperationService(), basePort + 2, knownTypes);
            Open<IPermissionService>(new PermissionService(), basePort + 3, knownTypes);
            Open<IRepositoryOfficeService>(new OfficeService(), basePort + 4, knownTypes);
            Open<IResourceService>(new ResourceService(), basePort + 5, knownTypes);
            Open<IRoleService>(new RoleService(), basePort + 6, knownTypes);
            Open<IRuleService>(new RuleService(), basePort + 7, knownTypes);
            Open<IScopeService>(new ScopeService(), basePort + 8, knownTypes);
            Open<ITaskService>(new TaskService(), basePort + 9, knownTypes);
            Open<IViewDefinitionService>(new ViewDefinitionService(), basePort + 10, knownTypes);
        }

        void Open<T>(object service, int port, List<Type> knownTypes)
        {
            var binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            var host = new StandInHost<T>(service);
            var endpoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(T)), binding, new EndpointAddress("net.tcp://localhost:" + port + "/" + typeof(T).Name));
            host.AddServiceEndpoint(endpoint);
            endpoint.Behaviors.Add(new CompressorMessageInspector(CompressorHelper.CompressionType.DEFLATE));
            KnownTypesSerializerBehavior.Apply(endpoint, knownTypes);
            host.Open();
            _hosts.Add(host);
        }

        public void Stop()
        {
            foreach (var host in _hosts)
                host.Abort();
            _hosts.Clear();
        }
    }

    /// <summary>
    /// Mono's ServiceHost overflows its stack describing a service whose contract derives from a
    /// contract that derives from IDisposable (as these derive from Common.IService2), so the
    /// description is made from the contract alone.
    /// </summary>
    class StandInHost<T> : ServiceHost
    {
        public StandInHost(object singleton) : base(singleton) { }

        protected override ServiceDescription CreateDescription(out IDictionary<string, ContractDescription> implementedContracts)
        {
            var description = ServiceDescription.GetService(SingletonInstance);
            var contract = ContractDescription.GetContract(typeof(T));
            implementedContracts = new Dictionary<string, ContractDescription> { { contract.ConfigurationName, contract } };
            var behavior = (ServiceBehaviorAttribute)Attribute.GetCustomAttribute(SingletonInstance.GetType(), typeof(ServiceBehaviorAttribute)) ?? new ServiceBehaviorAttribute();
            behavior.SetWellKnownSingleton(SingletonInstance);
            description.Behaviors.Remove<ServiceBehaviorAttribute>();
            description.Behaviors.Add(behavior);
            return description;
        }
    }
}
