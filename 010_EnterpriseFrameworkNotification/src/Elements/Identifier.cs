/*
 * Wraps the unique id that names a subscription and converts it to and from an Identifier address
 * header in the eventing namespace. A new instance gets a fresh GUID prefixed with "uuid:". The
 * other constructors take an existing id, a string, another Identifier, an XML element, or an
 * endpoint address whose Identifier header text is the id.
 */
#pragma warning disable 1591

using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using EnterpriseFramework.Notification.Serializers;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Xml.Schema;


namespace EnterpriseFramework.Notification.Elements
{
	[XmlSchemaProvider(null, IsAny=true)]
	public class Identifier : ISerializableElement, IXmlSerializable
	{
		public UniqueId Value {
			get;
			set;
		}

		public AddressHeader AddressHeader {
			// A new header is built from the current Value on each read, so changing Value changes
			// every header taken afterwards.
			get { return AddressHeader.CreateAddressHeader("Identifier", "http://schemas.xmlsoap.org/ws/2004/08/eventing", Value.ToString()); }
		}

		public Identifier() {
			Value = new UniqueId("uuid:" + Guid.NewGuid());
		}

		internal Identifier(UniqueId id) {
			Value = id;
		}

		internal Identifier(string id) {
			Value = new UniqueId(id);
		}

        internal Identifier(Identifier id) {
            // Only the UniqueId reference is taken; the two Identifiers share the same value
            // object.
            Value = id.Value;
        }

		internal Identifier(XmlReader reader) {
			SerializerFactory.CreateReader(this).Read(reader);
		}

		internal Identifier(EndpointAddress epa) {
			AddressHeader header = epa.Headers.FindHeader("Identifier", "http://schemas.xmlsoap.org/ws/2004/08/eventing");
			// The header's text is the identifier.
			Value = new UniqueId(TextOf(header));
		}

		/// <summary>
		/// The text of an address header, taken from the header as written, since Mono's
		/// AddressHeader wraps the value in one more element and its reader starts before it.
		/// </summary>
		internal static string TextOf(AddressHeader header) {
			XDocument written = new XDocument();
			using(XmlWriter writer = written.CreateWriter())
				header.WriteAddressHeader(writer);
			// Root.Value joins the text of all descendants, so nested elements give their text
			// concatenated with no separator.
			return written.Root.Value;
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
