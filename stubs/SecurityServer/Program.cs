// Stand-in for the security services' server program (not in this code): hosts the eleven
// Common.sec contracts over HTTP at the configured BaseAddress (localhost) until Enter, with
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
            var baseAddress = ConfigurationManager.AppSettings["BaseAddress"];
            host.Start(baseAddress);
            Console.WriteLine("Security services stand-in has started at " + baseAddress);
            Console.ReadLine();
            host.Stop();
        }

        public void Start(string baseAddress)
        {
            var knownTypes = new KnownTypeResolver().GetAllKnownTypes();
            Open<IActorService>(new ActorService(), baseAddress, knownTypes);
            Open<IApplicationService>(new ApplicationService(), baseAddress, knownTypes);
            Open<IOperationService>(new OperationService(), baseAddress, knownTypes);
            Open<IPermissionService>(new PermissionService(), baseAddress, knownTypes);
            Open<IRepositoryOfficeService>(new OfficeService(), baseAddress, knownTypes);
            Open<IResourceService>(new ResourceService(), baseAddress, knownTypes);
            Open<IRoleService>(new RoleService(), baseAddress, knownTypes);
            Open<IRuleService>(new RuleService(), baseAddress, knownTypes);
            Open<IScopeService>(new ScopeService(), baseAddress, knownTypes);
            Open<ITaskService>(new TaskService(), baseAddress, knownTypes);
            Open<IViewDefinitionService>(new ViewDefinitionService(), baseAddress, knownTypes);
        }

        void Open<T>(object service, string baseAddress, List<Type> knownTypes)
        {
            // HTTP rather than net.tcp: Mono's net.tcp listener stops taking connections after a
            // number of short sessions such as the clients' one channel per call.
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            var host = new StandInHost<T>(service);
            var endpoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(T)), binding, new EndpointAddress(baseAddress + typeof(T).Name));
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
