/*
 * Hosts a service over net.tcp with DEFLATE compression and calls it by operation name through
 * ServiceProvider, checking results, the count of compressed requests and fault passing. The
 * client contract derives IService2, while the host uses parallel side contracts whose contract
 * names, namespace and operation name match what the client sends, so the calls dispatch.
 * CompressedRequestCounter is added to the endpoint to count requests that arrive with the
 * compression header.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Common;
using Common.DTO;
using EnterpriseFramework.Client.ServiceProvider;
using WcfUtils;
using WcfUtils.MessageCompression;
using Xunit;

namespace Security.Tests
{
    [ServiceContract]
    public interface IProviderTestService : IService2
    {
        [OperationContract]
        string Echo(string text, ServiceContext context);

        [OperationContract]
        string Update(ServiceContext context, string text, params string[] properties);
    }

    // The service side states the same contracts without IDisposable: Mono 6.8 overflows its stack
    // building a host for a contract whose base contract (here IService2) derives IDisposable.
    [ServiceContract(Namespace = "http://services.example/samples/2008/01", Name = "IService2")]
    public interface IService2Side
    {
        /// <summary>
        /// The operation name the messages carry; the method name alone would not match.
        /// </summary>
        [OperationContract(Name = "ListswithCondition")]
        DTOContainer GetContainerList(string Condition, ServiceContext context);
    }

    /// <summary>
    /// Named like the client contract so the client's messages dispatch to this one.
    /// </summary>
    [ServiceContract(Name = "IProviderTestService")]
    public interface IProviderTestServiceSide : IService2Side
    {
        [OperationContract]
        string Echo(string text, ServiceContext context);

        [OperationContract]
        string Update(ServiceContext context, string text, params string[] properties);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ProviderTestService : IProviderTestServiceSide
    {
        public string Echo(string text, ServiceContext context)
        {
            // The fault is raised on purpose so the test can check that it reaches the caller
            // unwrapped.
            if (text == "fail")
                throw new FaultException("refused");
            // "+context" shows that the caller supplied a ServiceContext, for example "abc"
            // becomes "abc+context".
            return text + (context != null ? "+context" : "");
        }

        public string Update(ServiceContext context, string text, params string[] properties)
        {
            // Parameters are joined in order, for example "x" with a and b gives "x:a,b", plus
            // "+context".
            return text + ":" + string.Join(",", properties) + (context != null ? "+context" : "");
        }

        public DTOContainer GetContainerList(string Condition, ServiceContext context)
        {
            // Returns a container only for "1=1", so a non-null result proves the condition
            // arrived.
            return Condition == "1=1" ? new DTOContainer() : null;
        }
    }

    /// <summary>Counts the requests that reach the service compressed.</summary>
    public class CompressedRequestCounter : IEndpointBehavior, IDispatchMessageInspector
    {
        public int Compressed;
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        /// <summary>
        /// Registers itself as a dispatch inspector so every request on this endpoint passes
        /// through AfterReceiveRequest.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this); }
        public void Validate(ServiceEndpoint endpoint) { }
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            // FindHeader returns -1 when the header is missing, so only requests that carry the
            // compression header are counted.
            if (request.Headers.FindHeader(CompressorMessageInspector.HeaderName, CompressorMessageInspector.HeaderNamespace) >= 0)
                Compressed++;
            // Returns no correlation state because BeforeSendReply does nothing.
            return null;
        }
        public void BeforeSendReply(ref Message reply, object correlationState) { }
    }

    public class ServiceProviderTests
    {
        [Fact]
        public void AnonymousCallWithResultCallsTheContractOverCompressedChannel()
        {
            var counter = new CompressedRequestCounter();
            // The endpoint address is empty, so it listens on this base address.
            var host = new ServiceHost(new ProviderTestService(), new Uri("net.tcp://localhost:42917/ProviderTest"));
            var endpoint = host.AddServiceEndpoint(typeof(IProviderTestServiceSide), new NetTcpBinding(SecurityMode.None), "");
            endpoint.Behaviors.Add(counter);
            endpoint.Behaviors.Add(new CompressorMessageInspector(CompressorHelper.CompressionType.DEFLATE));
            host.Open();
            try
            {
                // context last, context first (Update), an operation of the base contract by its argument types
                Assert.Equal("abc+context", ServiceProvider.AnonymousCallWithResult<IProviderTestService, string>("Echo", "abc"));
                // The context is supplied as the first argument because Update declares it first;
                // the array becomes the params argument.
                Assert.Equal("x:a,b+context", ServiceProvider.AnonymousCallWithResult<IProviderTestService, string>("Update", "x", new[] { "a", "b" }));
                Assert.NotNull(ServiceProvider.AnonymousCallWithResult<IProviderTestService, DTOContainer>("GetContainerList", "1=1"));
                // Exactly three requests reach the service, and every one of them arrives
                // compressed.
                Assert.Equal(3, counter.Compressed);

                // the service's fault reaches the caller itself, not wrapped by reflection
                Assert.Throws<FaultException>(() => ServiceProvider.AnonymousCall<IProviderTestService>("Echo", "fail"));
            }
            finally
            {
                // Runs even when an assert fails, so the port is freed for later tests.
                host.Close(TimeSpan.FromSeconds(5));
            }
        }
    }
}
