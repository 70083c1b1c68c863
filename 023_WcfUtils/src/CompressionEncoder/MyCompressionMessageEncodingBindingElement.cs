/*
 * Builds a WCF message encoding that wraps another one. The binding element creates a factory, the
 * factory creates one MyCompressionMessageEncoder around the inner factory's encoder, and that
 * encoder passes each message through the inner encoder and compresses or decompresses the bytes
 * with CompressorHelper. MessageVersion and reader quotas come from the inner binding element, so
 * configuring them on the wrapper configures the inner encoding. The channel-building methods
 * register this element in the binding parameters so the transport takes it as its encoding.
 */
namespace WcfUtils.CompressionEncoder
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Xml;
    using WcfUtils.MessageCompression;

    /// <summary>
    /// Message encoding that compresses what its inner encoding (text by default) writes, with
    /// GZip (the default) or Deflate, and decompresses what it reads. Exported in metadata as the
    /// GZipEncoding policy assertion, which MyCompressionMessageEncodingBindingElementImporter reads.
    /// </summary>
    public class MyCompressionMessageEncodingBindingElement : MessageEncodingBindingElement, IPolicyExportExtension
    {
        /// <summary>
        /// Default: text encoding compressed with GZip.
        /// </summary>
        public MyCompressionMessageEncodingBindingElement()
            : this(new TextMessageEncodingBindingElement(), CompressionAlgorithm.GZip)
        {
        }

        public MyCompressionMessageEncodingBindingElement(MessageEncodingBindingElement innerMessageEncodingBindingElement, CompressionAlgorithm compressionAlgorithm)
        {
            InnerMessageEncodingBindingElement = innerMessageEncodingBindingElement;
            CompressionAlgorithm = compressionAlgorithm;
        }

        public MessageEncodingBindingElement InnerMessageEncodingBindingElement { get; set; }

        public CompressionAlgorithm CompressionAlgorithm { get; set; }

        /// <summary>
        /// Both get and set go to the inner element, so it must be set before either is used.
        /// </summary>
        public override MessageVersion MessageVersion
        {
            get { return InnerMessageEncodingBindingElement.MessageVersion; }
            set { InnerMessageEncodingBindingElement.MessageVersion = value; }
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new MyCompressionMessageEncoderFactory(InnerMessageEncodingBindingElement.CreateMessageEncoderFactory(), CompressionAlgorithm);
        }

        public override BindingElement Clone()
        {
            // The inner element is cloned too, so changing the clone's inner encoding leaves this
            // one untouched.
            return new MyCompressionMessageEncodingBindingElement((MessageEncodingBindingElement)InnerMessageEncodingBindingElement.Clone(), CompressionAlgorithm);
        }

        public override T GetProperty<T>(BindingContext context)
        {
            // Reader quotas come from the inner element because they limit the uncompressed XML
            // the inner encoder parses.
            if (typeof(T) == typeof(XmlDictionaryReaderQuotas))
                return InnerMessageEncodingBindingElement.GetProperty<T>(context);
            return base.GetProperty<T>(context);
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            // The transport looks up the message encoding binding element in the binding
            // parameters; adding this one makes it use the compressing encoder before the rest of
            // the stack is built.
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            context.BindingParameters.Add(this);
            return context.CanBuildInnerChannelListener<TChannel>();
        }

        /// <summary>
        /// Adds one GZipEncoding assertion to the binding's policy, the same for either algorithm,
        /// for the importer to find.
        /// </summary>
        void IPolicyExportExtension.ExportPolicy(MetadataExporter exporter, PolicyConversionContext policyContext)
        {
            if (policyContext == null)
                throw new ArgumentNullException("policyContext");
            XmlDocument document = new XmlDocument();
            policyContext.GetBindingAssertions().Add(document.CreateElement(
                MyCompressionMessageEncodingPolicyConstants.GZipEncodingPrefix,
                MyCompressionMessageEncodingPolicyConstants.GZipEncodingName,
                MyCompressionMessageEncodingPolicyConstants.GZipEncodingNamespace));
        }
    }

    internal class MyCompressionMessageEncoderFactory : MessageEncoderFactory
    {
        /// <summary>
        /// One encoder, made once per factory, serves every channel the factory builds.
        /// </summary>
        private readonly MessageEncoder _encoder;

        public MyCompressionMessageEncoderFactory(MessageEncoderFactory innerFactory, CompressionAlgorithm compressionAlgorithm)
        {
            _encoder = new MyCompressionMessageEncoder(innerFactory.Encoder, compressionAlgorithm);
        }

        public override MessageEncoder Encoder
        {
            get { return _encoder; }
        }

        public override MessageVersion MessageVersion
        {
            get { return _encoder.MessageVersion; }
        }
    }

    internal class MyCompressionMessageEncoder : MessageEncoder
    {
        private readonly MessageEncoder _innerEncoder;
        private readonly CompressionAlgorithm _compressionAlgorithm;

        public MyCompressionMessageEncoder(MessageEncoder innerEncoder, CompressionAlgorithm compressionAlgorithm)
        {
            _innerEncoder = innerEncoder;
            _compressionAlgorithm = compressionAlgorithm;
        }

        public override string ContentType
        {
            // The content type names the algorithm rather than the inner encoding, so both ends
            // must use the same algorithm.
            get { return _compressionAlgorithm == CompressionAlgorithm.GZip ? "application/x-gzip" : "application/x-deflate"; }
        }

        public override string MediaType
        {
            get { return ContentType; }
        }

        public override MessageVersion MessageVersion
        {
            get { return _innerEncoder.MessageVersion; }
        }

        public override bool IsContentTypeSupported(string contentType)
        {
            // Prefix match, ignoring case, so a content type with parameters after the name is
            // still accepted.
            return contentType != null && contentType.StartsWith(ContentType, StringComparison.OrdinalIgnoreCase);
        }

        private CompressorHelper.CompressionType CompressionType
        {
            get { return _compressionAlgorithm == CompressionAlgorithm.GZip ? CompressorHelper.CompressionType.GZIP : CompressorHelper.CompressionType.DEFLATE; }
        }

        public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            // The compressed bytes are copied out before the transport's buffer goes back to the
            // pool, since the pool may hand that array out again.
            byte[] compressed = new byte[buffer.Count];
            Array.Copy(buffer.Array, buffer.Offset, compressed, 0, buffer.Count);
            bufferManager.ReturnBuffer(buffer.Array);
            byte[] decompressed = CompressorHelper.Decompress(compressed, CompressionType);

            // The inner encoder receives a pooled buffer. TakeBuffer may return a larger array, so
            // the segment gives the exact length: 5000 decompressed bytes in an 8192-byte buffer
            // make a segment of 0 to 5000.
            byte[] inner = bufferManager.TakeBuffer(decompressed.Length);
            Array.Copy(decompressed, inner, decompressed.Length);
            return _innerEncoder.ReadMessage(new ArraySegment<byte>(inner, 0, decompressed.Length), bufferManager);
        }

        public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
        {
            // Streamed read: the inner encoder reads through a decompressing stream over the
            // transport stream, which CreateStream leaves open.
            return _innerEncoder.ReadMessage(CompressorHelper.CreateStream(stream, CompressionMode.Decompress, CompressionType), maxSizeOfHeaders);
        }

        public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            // The inner encoder writes at offset 0 because its output is copied anyway, and
            // maxMessageSize is checked against that uncompressed size. The transport's offset is
            // applied only to the final buffer: with messageOffset 4 and 300 compressed bytes, the
            // data sits at 4 to 303 and the segment is (result, 4, 300).
            ArraySegment<byte> written = _innerEncoder.WriteMessage(message, maxMessageSize, bufferManager, 0);
            byte[] uncompressed = new byte[written.Count];
            Array.Copy(written.Array, written.Offset, uncompressed, 0, written.Count);
            bufferManager.ReturnBuffer(written.Array);
            byte[] compressed = CompressorHelper.Compress(uncompressed, CompressionType);

            byte[] result = bufferManager.TakeBuffer(compressed.Length + messageOffset);
            Array.Copy(compressed, 0, result, messageOffset, compressed.Length);
            return new ArraySegment<byte>(result, messageOffset, compressed.Length);
        }

        public override void WriteMessage(Message message, Stream stream)
        {
            // Disposing the compression stream writes its final block but leaves the transport
            // stream open, so that stream is flushed afterwards rather than closed.
            using (var zip = CompressorHelper.CreateStream(stream, CompressionMode.Compress, CompressionType))
            {
                _innerEncoder.WriteMessage(message, zip);
            }
            stream.Flush();
        }
    }
}
