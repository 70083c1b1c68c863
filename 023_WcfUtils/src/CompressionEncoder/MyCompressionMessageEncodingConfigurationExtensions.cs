/*
 * Reads a compression encoder's settings from WCF configuration and turns them into a
 * MyCompressionMessageEncodingBindingElement; it also imports the matching policy assertion from
 * service metadata. The configuration element holds the name of the inner message encoder, the
 * compression algorithm and a readerQuotas child. CreateBindingElement makes a new binding element
 * and passes it to ApplyConfiguration, which builds a text, binary or MTOM inner encoder with the
 * configured quotas. The importer runs while metadata is turned into bindings and replaces a
 * recognized assertion with a default binding element.
 */
namespace WcfUtils.CompressionEncoder
{
    using System;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Description;
    using System.Xml;
    using System.ComponentModel;
    using System.Configuration;


    public class MyCompressionMessageEncodingElement : BindingElementExtensionElement
    {
        const string Config_Property_InnerMessageEncoding = "innerMessageEncoding";
        const string Config_Property_MessageEncoderType = "messageEncoderType";
        /// <summary>
        /// Value of innerMessageEncoding that selects the text encoder; binaryMessageEncoding and
        /// mtomMessageEncoding below select the other two cases in ApplyConfiguration.
        /// </summary>
        const string Config_Property_InnerMessageEncoding_DefaultValue = "textMessageEncoding";
        public const string Config_Property_MessageEncoderType_DefaultValue = "ExtendingWCFPartI.WcfExtentions.GZipMessageEncoder, ExtendingWCFPartI.WcfExtentions";
        const string Config_Property_MaxArrayLength = "MaxArrayLength";
        const string Category_ReaderQuotas = "ReaderQuotas";
        /// <summary>
        /// Name of the child element whose values the five quota properties read and write.
        /// </summary>
        const string Config_Property_ReaderQuotas = "readerQuotas";
        const string BinaryMessageEncoding = "binaryMessageEncoding";
        const string MtomMessageEncoding = "mtomMessageEncoding";
        const string Config_Property_MaxDepth = "maxDepth";
        const string Config_Property_MaxStringContentLength = "maxStringContentLength";
        const string Config_Property_MaxBytesPerRead = "maxBytesPerRead";
        const string Config_Property_MaxNameTableCharCount = "maxNameTableCharCount";
        
        /// <summary>
        /// Defaults to the text encoder, but ApplyConfiguration only acts when this attribute is
        /// actually written in the configuration, not when the default is in force.
        /// </summary>
        [ConfigurationProperty(Config_Property_InnerMessageEncoding, DefaultValue = "textMessageEncoding")]
        public string InnerMessageEncoding
        {
            get { return (string)base[Config_Property_InnerMessageEncoding]; }
            set { base[Config_Property_InnerMessageEncoding] = value; }
        }

        /// <summary>
        /// Copied to the binding element only when given in configuration and only when
        /// innerMessageEncoding is given too; otherwise the binding element keeps its own
        /// algorithm.
        /// </summary>
        [ConfigurationProperty("compressionAlgorithm", DefaultValue = CompressionAlgorithm.GZip)]
        public CompressionAlgorithm CompressionAlgorithm
        {
            get { return (CompressionAlgorithm)base["compressionAlgorithm"]; }
            set { base["compressionAlgorithm"] = value; }
        }

        /// <summary>
        /// Reads and writes go to the readerQuotas child element, as they do for the four quota
        /// properties that follow.
        /// </summary>
        [ConfigurationProperty(Config_Property_MaxArrayLength, DefaultValue = 999999999, IsRequired = false),
            Category(Category_ReaderQuotas), Description(Config_Property_MaxArrayLength)]
        public int MaxArrayLength
        {
            get
            {
                return ((XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas]).MaxArrayLength;
            }
            set
            {
                ((XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas]).MaxArrayLength = value;
            }
        }

        [ConfigurationProperty(Config_Property_MaxDepth, DefaultValue = 999999999, IsRequired = false),
            Category(Category_ReaderQuotas), Description(Config_Property_MaxDepth)]
        public int MaxDepth
        {
            get
            {
                return ((XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas]).MaxDepth;
            }
            set
            {
                ((XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas]).MaxDepth = value;
            }
        }

        [ConfigurationProperty(Config_Property_MaxStringContentLength, DefaultValue = 999999999, IsRequired = false),
            Category(Category_ReaderQuotas), Description(Config_Property_MaxStringContentLength)]
        public int MaxStringContentLength
        {
            get
            {
                return ((XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas]).MaxStringContentLength;
            }
            set
            {
                ((XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas]).MaxStringContentLength = value;
            }
        }

        [ConfigurationProperty(Config_Property_MaxBytesPerRead, DefaultValue = 999999999, IsRequired = false),
            Category(Category_ReaderQuotas), Description(Config_Property_MaxBytesPerRead)]
        public int MaxBytesPerRead
        {
            get
            {
                return ((XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas]).MaxBytesPerRead;
            }
            set
            {
                ((XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas]).MaxBytesPerRead = value;
            }
        }

        [ConfigurationProperty(Config_Property_MaxNameTableCharCount, DefaultValue = 999999999, IsRequired = false),
            Category(Category_ReaderQuotas), Description(Config_Property_MaxNameTableCharCount)]
        public int MaxNameTableCharCount
        {
            get
            {
                return ((XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas]).MaxNameTableCharCount;
            }
            set
            {
                ((XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas]).MaxNameTableCharCount = value;
            }
        }

        /// <summary>
        /// The readerQuotas child element, from which ApplyConfiguration reads all five quota
        /// values.
        /// </summary>
        [ConfigurationProperty(Config_Property_ReaderQuotas)]
        public XmlDictionaryReaderQuotasElement ReaderQuotas
        {
            get
            {
                return (XmlDictionaryReaderQuotasElement)this[Config_Property_ReaderQuotas];
            }
        }

        public override Type BindingElementType
        {
            get { return typeof(MyCompressionMessageEncodingElement); }
        }

        /// <summary>
        /// Copies the settings onto the given element, which must be a
        /// MyCompressionMessageEncodingBindingElement, or the cast throws InvalidCastException.
        /// </summary>
        public override void ApplyConfiguration(BindingElement bindingElement)
        {

            MyCompressionMessageEncodingBindingElement ext = (MyCompressionMessageEncodingBindingElement)bindingElement;
            // ValueOrigin tells whether a property was set in configuration or is still at its
            // default; nothing below runs when innerMessageEncoding was not set.
            PropertyInformationCollection col = this.ElementInformation.Properties;
            if (col[Config_Property_InnerMessageEncoding].ValueOrigin != PropertyValueOrigin.Default)
            {
                // Matching is exact and case-sensitive; a value other than the three names leaves
                // the inner encoder as it was, though the algorithm below is still applied.
                switch (InnerMessageEncoding)
                {
                    case Config_Property_InnerMessageEncoding_DefaultValue:
                        ext.InnerMessageEncodingBindingElement = new TextMessageEncodingBindingElement();
                        // Each quota is copied only when positive, so 0 keeps the encoder's own
                        // default; e.g. maxDepth="64" sets MaxDepth to 64, while maxDepth="0"
                        // leaves it unchanged.
                        if (this.ReaderQuotas.MaxArrayLength > 0)
                        {
                            ((TextMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxArrayLength = this.ReaderQuotas.MaxArrayLength;
                        }
                        if (this.ReaderQuotas.MaxBytesPerRead > 0)
                        {
                            ((TextMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxBytesPerRead = this.ReaderQuotas.MaxBytesPerRead;
                        }
                        if (this.ReaderQuotas.MaxDepth > 0)
                        {
                            ((TextMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxDepth = this.ReaderQuotas.MaxDepth;
                        }
                        if (this.ReaderQuotas.MaxNameTableCharCount > 0)
                        {
                            ((TextMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxNameTableCharCount = this.ReaderQuotas.MaxNameTableCharCount;
                        }
                        if (this.ReaderQuotas.MaxStringContentLength > 0)
                        {
                            ((TextMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxStringContentLength = this.ReaderQuotas.MaxStringContentLength;
                        }
                        break;

                    case BinaryMessageEncoding:
                        // The same quota copying as in the text case, applied to the binary
                        // encoder.
                        ext.InnerMessageEncodingBindingElement = new BinaryMessageEncodingBindingElement();
                        if (this.ReaderQuotas.MaxArrayLength > 0)
                        {
                            ((BinaryMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxArrayLength = this.ReaderQuotas.MaxArrayLength;
                        }
                        if (this.ReaderQuotas.MaxBytesPerRead > 0)
                        {
                            ((BinaryMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxBytesPerRead = this.ReaderQuotas.MaxBytesPerRead;
                        }
                        if (this.ReaderQuotas.MaxDepth > 0)
                        {
                            ((BinaryMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxDepth = this.ReaderQuotas.MaxDepth;
                        }
                        if (this.ReaderQuotas.MaxNameTableCharCount > 0)
                        {
                            ((BinaryMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxNameTableCharCount = this.ReaderQuotas.MaxNameTableCharCount;
                        }
                        if (this.ReaderQuotas.MaxStringContentLength > 0)
                        {
                            ((BinaryMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxStringContentLength = this.ReaderQuotas.MaxStringContentLength;
                        }
                        break;

                    case MtomMessageEncoding:
                        // The same quota copying again, for the MTOM encoder.
                        ext.InnerMessageEncodingBindingElement = new MtomMessageEncodingBindingElement();
                        if (this.ReaderQuotas.MaxArrayLength > 0)
                        {
                            ((MtomMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxArrayLength = this.ReaderQuotas.MaxArrayLength;
                        }
                        if (this.ReaderQuotas.MaxBytesPerRead > 0)
                        {
                            ((MtomMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxBytesPerRead = this.ReaderQuotas.MaxBytesPerRead;
                        }
                        if (this.ReaderQuotas.MaxDepth > 0)
                        {
                            ((MtomMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxDepth = this.ReaderQuotas.MaxDepth;
                        }
                        if (this.ReaderQuotas.MaxNameTableCharCount > 0)
                        {
                            ((MtomMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxNameTableCharCount = this.ReaderQuotas.MaxNameTableCharCount;
                        }
                        if (this.ReaderQuotas.MaxStringContentLength > 0)
                        {
                            ((MtomMessageEncodingBindingElement)ext.InnerMessageEncodingBindingElement).ReaderQuotas.MaxStringContentLength = this.ReaderQuotas.MaxStringContentLength;
                        }
                        break;
                }
                // The value comes from the property information collection and is cast to the
                // enum; e.g. compressionAlgorithm="Deflate" sets Deflate on the binding element.
                if (col["compressionAlgorithm"].ValueOrigin != PropertyValueOrigin.Default)
                    ext.CompressionAlgorithm = (CompressionAlgorithm)col["compressionAlgorithm"].Value;
            }
        }

        /// <summary>
        /// Called when WCF builds a binding from configuration; each call returns a new element
        /// that carries this section's settings.
        /// </summary>
        protected override BindingElement CreateBindingElement()
        {
            MyCompressionMessageEncodingBindingElement bindingElemenet = new MyCompressionMessageEncodingBindingElement();
            this.ApplyConfiguration(bindingElemenet);
            return bindingElemenet;
        }
    }

    /// <summary>
    /// Lets metadata import turn the compression policy assertion back into a binding element.
    /// </summary>
    public class MyCompressionMessageEncodingBindingElementImporter : IPolicyImportExtension
    {

        void IPolicyImportExtension.ImportPolicy(MetadataImporter importer, PolicyConversionContext context)
        {
            if (importer == null)
            {
                throw new ArgumentNullException("importer");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Holds the binding's assertions that no importer has handled yet; removing one marks
            // it as handled.
            System.Collections.Generic.ICollection<System.Xml.XmlElement> assertions = context.GetBindingAssertions();

            foreach (System.Xml.XmlElement assertion in assertions)
            {
                // Both the namespace and the local name must match the constants in
                // MyCompressionMessageEncodingPolicyConstants.
                if (assertion.NamespaceURI == MyCompressionMessageEncodingPolicyConstants.GZipEncodingNamespace && assertion.LocalName == MyCompressionMessageEncodingPolicyConstants.GZipEncodingName)
                {
                    // Removing from the collection being enumerated would make the next step of
                    // the foreach throw, so the loop stops right after this; only the first
                    // matching assertion is handled.
                    assertions.Remove(assertion);
                    // The new element has default settings; nothing is read from the assertion.
                    context.BindingElements.Add(new MyCompressionMessageEncodingBindingElement());
                    break;
                }
            }
        }
    }
}
