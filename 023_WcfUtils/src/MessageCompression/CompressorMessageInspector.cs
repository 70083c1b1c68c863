/*
 * Compresses message bodies with message inspectors rather than an encoding. The body contents are
 * written inside a CompressedBody wrapper, compressed and carried as base64 in a new message. That
 * message keeps the original headers and properties and adds a Compression header naming the
 * algorithm. The receiver takes the algorithm from that header, not from its own setting. On a
 * service, AfterReceiveRequest returns whether the request was compressed as correlation state,
 * and BeforeSendReply uses it to decide whether to compress the reply.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace WcfUtils.MessageCompression
{
    /// <summary>
    /// Endpoint behavior that compresses message bodies. A client compresses its requests and takes
    /// back compressed replies; a service takes back compressed requests and compresses the reply
    /// of each request that came compressed. A compressed message carries the "Compression" header
    /// naming its algorithm, so messages without it pass unchanged. Faults are not compressed.
    /// </summary>
    public class CompressorMessageInspector : IEndpointBehavior, IClientMessageInspector, IDispatchMessageInspector
    {
        public const string HeaderName = "Compression";
        public const string HeaderNamespace = "http://www.enterpriseframework.org/wcfutils/compression";
        private const string BodyName = "CompressedBody";

        private readonly CompressorHelper.CompressionType _compressionType;

        public CompressorMessageInspector(CompressorHelper.CompressionType compressionType)
        {
            _compressionType = compressionType;
        }

        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // The same instance is registered on client and dispatch runtimes; its only field is
            // read-only, so concurrent calls share it.
            clientRuntime.MessageInspectors.Add(this);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion

        #region IClientMessageInspector Members

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            request = Compress(request, _compressionType);
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // A reply without the Compression header, such as a fault, comes back unchanged.
            reply = Decompress(reply);
        }

        #endregion

        #region IDispatchMessageInspector Members

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            bool compressed = IsCompressed(request);
            request = Decompress(request);
            // The flag is taken before Decompress, which removes the header it tests.
            return compressed;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            // The type test keeps any other correlation state from being unboxed.
            if (correlationState is bool && (bool)correlationState)
                reply = Compress(reply, _compressionType);
        }

        #endregion

        private static bool IsCompressed(Message message)
        {
            return message != null && message.Headers.FindHeader(HeaderName, HeaderNamespace) >= 0;
        }

        private static Message Compress(Message message, CompressorHelper.CompressionType type)
        {
            // Empty and fault messages are left alone, and a message already carrying the header
            // is not compressed twice.
            if (message == null || message.IsEmpty || message.IsFault || IsCompressed(message))
                return message;

            byte[] body;
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlDictionaryWriter.CreateTextWriter(stream))
                {
                    // The wrapper gives the body contents one root element, so Decompress can
                    // parse them back as a single element.
                    writer.WriteStartElement(BodyName, HeaderNamespace);
                    message.WriteBodyContents(writer);
                    writer.WriteEndElement();
                }
                body = stream.ToArray();
            }
            var compressed = CompressorHelper.Compress(body, type);

            // The null action is replaced when Copy brings over the original headers, Action
            // included.
            var result = Message.CreateMessage(message.Version, null, new CompressedBodyWriter(compressed));
            Copy(message, result);
            // The header value is the enum name, GZIP or DEFLATE, which Decompress turns back with
            // Enum.Parse.
            result.Headers.Add(MessageHeader.CreateHeader(HeaderName, HeaderNamespace, type.ToString()));
            return result;
        }

        private static Message Decompress(Message message)
        {
            if (!IsCompressed(message))
                return message;

            int index = message.Headers.FindHeader(HeaderName, HeaderNamespace);
            // An unknown name makes Enum.Parse throw, so the message is not processed.
            var type = (CompressorHelper.CompressionType)Enum.Parse(typeof(CompressorHelper.CompressionType), message.Headers.GetHeader<string>(index));

            byte[] compressed;
            using (var reader = message.GetReaderAtBodyContents())
            {
                // The body is the single CompressedBody element from CompressedBodyWriter; its
                // text content is the base64 payload.
                compressed = Convert.FromBase64String(reader.ReadElementContentAsString());
            }
            var body = CompressorHelper.Decompress(compressed, type);

            // The decompressed body is the original body contents inside one wrapper element.
            var bodyReader = XmlDictionaryReader.CreateTextReader(body, XmlDictionaryReaderQuotas.Max);
            // Steps past the wrapper so the new message's body starts at the original contents.
            bodyReader.ReadStartElement(BodyName, HeaderNamespace);
            bodyReader.MoveToContent();
            var result = Message.CreateMessage(message.Version, null, bodyReader);
            Copy(message, result);
            // With the header removed, later inspectors and the operation see an ordinary message,
            // and IsCompressed is false for it.
            result.Headers.RemoveAll(HeaderName, HeaderNamespace);
            return result;
        }

        private static void Copy(Message from, Message to)
        {
            // Clearing first keeps CopyHeadersFrom from duplicating headers the new message
            // already has.
            to.Headers.Clear();
            to.Headers.CopyHeadersFrom(from);
            to.Properties.CopyProperties(from.Properties);
        }

        private class CompressedBodyWriter : BodyWriter
        {
            private readonly byte[] _data;

            /// <summary>
            /// true marks the body as buffered, so it can be written more than once.
            /// </summary>
            public CompressedBodyWriter(byte[] data)
                : base(true)
            {
                _data = data;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                writer.WriteStartElement(BodyName, HeaderNamespace);
                writer.WriteBase64(_data, 0, _data.Length);
                writer.WriteEndElement();
            }
        }
    }
}
