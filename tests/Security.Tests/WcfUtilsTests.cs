using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Common.DTO;
using WcfUtils.ClientUtils;
using WcfUtils.CommonUtils;
using Xunit;

namespace Security.Tests
{
    public class WcfUtilsTests
    {
        [ServiceContract]
        public interface IHeaderEcho
        {
            [OperationContract]
            string ServiceAddress();
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class HeaderEcho : IHeaderEcho
        {
            public string ServiceAddress()
            {
                var headers = OperationContext.Current.IncomingMessageHeaders;
                int i = headers.FindHeader("serviceAddress", "");
                return i < 0 ? null : headers.GetReaderAtHeader(i).GetAttribute("address");
            }
        }

        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void CompressedBindingHeaderBehaviorAndKnownTypes()
        {
            var address = "net.tcp://localhost:" + FreePort() + "/HeaderEcho";
            Binding binding = new NetTcpBinding(SecurityMode.None);
            var host = new ServiceHost(new HeaderEcho());
            host.AddServiceEndpoint(typeof(IHeaderEcho), binding, address);
            host.Open();
            var factory = new ChannelFactory<IHeaderEcho>(binding, address);
            try
            {
                factory.Endpoint.Behaviors.Add(new ProxyEndpointBehavior("address", "net.tcp://localhost/Security"));
                Assert.Equal("net.tcp://localhost/Security", factory.CreateChannel().ServiceAddress());
            }
            finally
            {
                factory.Abort();
                host.Close(TimeSpan.FromSeconds(5));
            }

            var knownTypes = new KnownTypeResolver().GetAllKnownTypes();
            Assert.Contains(typeof(DTOContainer), knownTypes);
            Assert.Contains(typeof(Common.sec.DTO.ActorDTO), knownTypes);
            Assert.DoesNotContain(typeof(Common.Criteria), knownTypes);
        }
    }
}
