using System;
using System.Xml.Serialization;
using EnterpriseFramework.Notification.Serializers;
using System.Xml.Schema;
using System.Xml;

namespace EnterpriseFramework.Notification.Elements
{
    /// <summary>
    /// With no schema type, XmlSerializer treats this element as arbitrary XML and leaves its
    /// layout to the reader and writer picked by SerializerFactory.
    /// </summary>
    [XmlSchemaProvider(null, IsAny=true)]
    public class SubscriptionEnd : ISerializableElement, IXmlSerializable
    {
        /// <summary>
        /// Reference to the subscription for which this message is sent.  Use this
        /// subscription identifier in most messages to identify which subscription is
        /// being cancelled (ex: to Unsubscribe, GetStatus, etc.).
        /// </summary>
        public SubscriptionManager SubscriptionManager { get; set; }

        /// <summary>
        /// Reason that the subscription is being ended
        /// </summary>
        public SubscriptionEndCode Code { get; set; }

        /// <summary>
        /// Locale used for this fault message.
        /// </summary>
        public System.Globalization.CultureInfo CultureInfo { get; set; }

        /// <summary>
        /// Human-readable explanation of the Code (provide debugging information).
        /// </summary>
        public String Reason { get; set; }

        /// <summary>
        /// Creates a new SubscriptionEnd object.
        /// </summary>
        internal SubscriptionEnd()
        {
        }

        /// <summary>
        /// Creates a new SubscriptionEnd object.
        /// </summary>
        /// <param name="manager" type="EnterpriseFramework.Notification.Elements.SubscriptionManager">
        ///   <para>
        ///   Subscription Manager
        ///   </para>
        /// </param>
        internal SubscriptionEnd(SubscriptionManager manager) : this(manager, SubscriptionEndCode.None, String.Empty,
                                                                     System.Globalization.CultureInfo.CurrentCulture)
        {
        }

        /// <summary>
        /// Creates an SubscriptionEnd instance.
        /// </summary>
        /// <param name="manager" type="EnterpriseFramework.Notification.Elements.SubscriptionManager">
        ///   <para>
        ///   Subscription Manager
        ///   </para>
        /// </param>
        /// <param name="code" type="EnterpriseFramework.Notification.Elements.SubscriptionEndCode">
        ///   <para>
        ///   Reason that the subscription is being ended
        ///   </para>
        /// </param>
        /// <param name="reason" type="System.String">
        ///   <para>
        ///   Human-readable explanation of the Code
        ///   </para>
        /// </param>
        internal SubscriptionEnd(SubscriptionManager manager, SubscriptionEndCode code, String reason)
            : this(manager, code, reason, System.Globalization.CultureInfo.CurrentCulture)
        {
        }

        /// <summary>
        /// Creates an SubscriptionEnd instance.
        /// </summary>
        public SubscriptionEnd(SubscriptionManager manager, SubscriptionEndCode code, String reason,
                               System.Globalization.CultureInfo cultureinfo)
        {
            // Manager, code and reason are stored as given, so a null manager or reason is kept;
            // only the culture gets a default.
            this.SubscriptionManager = manager;
            this.Code = code;
            this.Reason = reason;
            // A null culture falls back to the current thread culture, so CultureInfo is never
            // null after this constructor.
            this.CultureInfo = cultureinfo == null ? System.Globalization.CultureInfo.CurrentCulture : cultureinfo;
        }

        /// <summary>
        /// Reads a SubscriptionEnd instance from an XmlReader.
        /// </summary>
        internal SubscriptionEnd(XmlReader reader)
        {
            // Filling the fields from XML is left entirely to the reader that SerializerFactory
            // picks for this type; this constructor sets nothing itself.
            SerializerFactory.CreateReader(this).Read(reader);
        }

        #region Implementation of IXmlSerializable

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer; the schema comes from the
        /// XmlSchemaProvider attribute on the class instead.
        /// </summary>
        XmlSchema IXmlSerializable.GetSchema() { return null; }

        /// <devdoc>
        /// Reads the object from an XmlReader.
        /// </devdoc>
        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // This reads into the same instance that XmlSerializer created through the
            // parameterless internal constructor.
            SerializerFactory.CreateReader(this).Read(reader);
        }


        /// <devdoc>
        /// Writes the object to an XmlWriter.
        /// </devdoc>
        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            // The writer must emit what the reader above accepts, or a round trip loses data.
            SerializerFactory.CreateWriter(this).Write(writer);
        }

        #endregion
    }
}
