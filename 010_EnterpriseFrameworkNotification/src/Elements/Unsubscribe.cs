/*
 * Defines the Unsubscribe message body, which carries no data of its own, and the request and
 * response message contracts built on it. UnsubscribeRequest sends the subscription identifier as
 * a SOAP header and itself as the unwrapped body element, while XML reading, writing and ToString
 * go through SerializerFactory.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ServiceModel;

using EnterpriseFramework.Notification.Serializers;

namespace EnterpriseFramework.Notification.Elements
{
    /// <summary>
    /// <para>
    /// Unsubscribe message
    /// </para>
    /// </summary>
    [XmlSchemaProvider(null, IsAny=true)]
    [MessageContract]
    public class Unsubscribe : ISerializableElement, IXmlSerializable
    {
        internal Unsubscribe() { }

        internal Unsubscribe(Unsubscribe unsubscribe)
        {
            Copy(unsubscribe);
        }

        /// <summary>
        /// There are no fields to copy, so the copy constructor and the Body setter leave the
        /// object unchanged.
        /// </summary>
        internal void Copy(Unsubscribe unsubscribe) 
        { 
        }

        #region Implementation of IXmlSerializable

        XmlSchema IXmlSerializable.GetSchema() { return null; }
        /// <devdoc>
        /// Reads the object from an XmlReader.
        /// </devdoc>
        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            SerializerFactory.CreateReader(this).Read(reader);
        }

        /// <devdoc>
        /// Writes the object to an XmlWriter.
        /// </devdoc>
        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            SerializerFactory.CreateWriter(this).Write(writer);
        }
        #endregion

        public override string ToString()
        {
            return SerializerFactory.GetStringOf(this);
        }
    }

    /// <summary>
    /// With IsWrapped false, the header and the body member appear directly in the SOAP envelope
    /// without a wrapper element.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class UnsubscribeRequest : Unsubscribe
    {
        [MessageHeader]
        public Identifier Identifier { get; set; }

        /// <summary>
        /// The getter returns this object, so the request serializes itself as the body; setting it
        /// calls Copy and does not replace the instance.
        /// </summary>
        [MessageBodyMember(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/eventing", Name = "Unsubscribe", Order = 0)]
        public Unsubscribe Body { get { return this;  } set { Copy(value); } }

        internal UnsubscribeRequest() { }

        internal UnsubscribeRequest(Identifier id)
        {
            Identifier = id;
        }

        internal UnsubscribeRequest(Identifier id, Unsubscribe unsubcribe)
        {
            Identifier = id;
            Body = unsubcribe;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class UnsubscribeResponse : Unsubscribe
    {
        
    }
}
