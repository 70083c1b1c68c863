/*
 * Carries a subscription filter: its query text, its dialect and a table of namespace prefixes for
 * the query. XML reading and writing go to the factory-made serializers.
 */
#pragma warning disable 1591

using System.Xml;
using System.Xml.Serialization;
using EnterpriseFramework.Notification.Serializers;
using System.Collections;
using System.Xml.Schema;


namespace EnterpriseFramework.Notification.Elements
{
	[XmlSchemaProvider(null, IsAny=true)]
	public class Filter : ISerializableElement, IXmlSerializable
	{
		public string Query { get; set; }

		public string Dialect { get; set; }

        public Hashtable Namespaces { get { return _ns; } }

		/// <summary>
		/// The table is created once per instance and exposed only through a getter, so callers add
		/// entries to it rather than replace it.
		/// </summary>
		private Hashtable _ns = new Hashtable();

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
