/*
 * Holds the endpoint address of the subscription manager carried in subscribe replies and stored
 * subscriptions. The factory-made serializer reads and writes it as an endpoint reference element
 * with reference parameters.
 */
#pragma warning disable 1591

using System.Xml;
using System.Xml.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using EnterpriseFramework.Notification.Serializers;
using System.Xml.Schema;


namespace EnterpriseFramework.Notification.Elements
{
	[XmlSchemaProvider(null, IsAny=true)]
	public class SubscriptionManager : ISerializableElement, IXmlSerializable
	{
		public EndpointAddress EndpointAddress {
			get;
			set;
		}

		internal  SubscriptionManager() {
		}

		internal SubscriptionManager(XmlReader reader) {
			SerializerFactory.CreateReader(this).Read(reader);
		}

		#region IXmlSerializable Members
		XmlSchema IXmlSerializable.GetSchema() {
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader) {
			SerializerFactory.CreateReader(this).Read(reader);
		}

		void IXmlSerializable.WriteXml(XmlWriter writer) {
			SerializerFactory.CreateWriter(this).Write(writer);
		}
		#endregion
	}
}
