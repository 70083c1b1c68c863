/*
 * Holds the endpoint address of a subscription manager, derives the subscription identifier from
 * it, and reads and writes itself as XML through SerializerFactory. The address is the only state:
 * the constructors build it from a URI plus either one identifier's header or a header array, or
 * fill it by reading XML.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel;

using EnterpriseFramework.Notification.Serializers;

namespace EnterpriseFramework.Notification.Elements
{
    [XmlSchemaProvider(null, IsAny=true)]
    public class SubscriptionManager : ISerializableElement, IXmlSerializable
    {   
        public EndpointAddress EndpointAddress { get; set; }
        /// <summary>
        /// Computed on each get as a new Identifier wrapping the current EndpointAddress, so it
        /// follows later changes to that property.
        /// </summary>
        public Identifier Identifier
        {
            get
            {
                return new Identifier(EndpointAddress);
            }
        }

        internal SubscriptionManager() { }

        public SubscriptionManager(Uri address, Identifier id)
        {
            // The identifier travels as the address's only header; a null id throws
            // NullReferenceException here.
            EndpointAddress = new EndpointAddress( address,new AddressHeader[]{id.AddressHeader} );   
        }

        internal SubscriptionManager(Uri address, AddressHeader[] headers)
        {
            EndpointAddress = new EndpointAddress(address, headers);
        }

        internal SubscriptionManager(XmlReader reader)
        {
            SerializerFactory.CreateReader(this).Read(reader);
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
    }
}
