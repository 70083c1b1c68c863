/*
 * Hosts a small service on a custom binding read from App.config, then adds ProxyEndpointBehavior
 * to the client and checks that its header reaches the service. The same binding's encoder is then
 * checked to write gzip output. Finally the test checks which types KnownTypeResolver reports.
 */
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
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

        /// <summary>
        /// ServiceHost is given a ready-made instance, and WCF accepts that only with
        /// InstanceContextMode.Single.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class HeaderEcho : IHeaderEcho
        {
            public string ServiceAddress()
            {
                var headers = OperationContext.Current.IncomingMessageHeaders;
                // Looks for the header by name in the empty namespace. A missing header gives a
                // negative index, and the method then returns null.
                int i = headers.FindHeader("serviceAddress", "");
                return i < 0 ? null : headers.GetReaderAtHeader(i).GetAttribute("address");
            }
        }

        [Fact]
        public void CompressedBindingHeaderBehaviorAndKnownTypes()
        {
            // A free port lets the host open without clashing with other listeners.
            var address = "http://localhost:" + Hosted.FreePort() + "/HeaderEcho";
            // Built from the App.config binding (Mono's CustomBinding("compressed") stays empty).
            var binding = new CustomBinding();
            ((BindingsSection)ConfigurationManager.GetSection("system.serviceModel/bindings")).CustomBinding.Bindings["compressed"].ApplyConfiguration(binding);
            var host = new ServiceHost(new HeaderEcho());
            host.AddServiceEndpoint(typeof(IHeaderEcho), binding, address);
            host.Open();
            // The client uses the same binding as the host, so both sides agree on the message
            // encoding.
            var factory = new ChannelFactory<IHeaderEcho>(binding, address);
            try
            {
                // The behavior must be added before CreateChannel opens the factory. The service
                // must then read the configured address back from the header's "address"
                // attribute.
                factory.Endpoint.Behaviors.Add(new ProxyEndpointBehavior("address", "net.tcp://localhost/Security"));
                Assert.Equal("net.tcp://localhost/Security", factory.CreateChannel().ServiceAddress());
            }
            finally
            {
                // Both teardown steps run even if the assertion fails, and the host gets at most
                // five seconds to close.
                factory.Abort();
                host.Close(TimeSpan.FromSeconds(5));
            }

            // What the binding sends is compressed (gzip).
            var encoder = binding.Elements.Find<MessageEncodingBindingElement>().CreateMessageEncoderFactory().Encoder;
            // A 2000-character body repeats a single character, so it compresses far below its
            // size.
            var bytes = encoder.WriteMessage(Message.CreateMessage(encoder.MessageVersion, "urn:a", new string('x', 2000)), 65536, BufferManager.CreateBufferManager(0, 65536));
            // Bytes 0x1f 0x8b are the gzip header magic, read from the segment's own offset.
            Assert.Equal(new byte[] { 0x1f, 0x8b }, bytes.Array.Skip(bytes.Offset).Take(2));
            Assert.True(bytes.Count < 1000);

            var knownTypes = new KnownTypeResolver().GetAllKnownTypes();
            Assert.Contains(typeof(DTOContainer), knownTypes);
            Assert.Contains(typeof(Common.sec.DTO.ActorDTO), knownTypes);
            Assert.Contains(typeof(Security.Samples.ItemContainer), knownTypes);
            // The resolver is expected to list the DTO and sample types but not Common.Criteria.
            Assert.DoesNotContain(typeof(Common.Criteria), knownTypes);
        }
    }
}
