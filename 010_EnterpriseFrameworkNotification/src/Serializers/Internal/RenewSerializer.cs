/*
 * Reads and writes the Renew request, a Renew element wrapping a single Expires child that gives
 * the requested new expiry. The serializer handles only the wrapper itself, and the Expires part
 * is delegated in both directions.
 */
using System;
using System.ServiceModel;

using System.Xml;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	/// <summary>
	/// Summary description for RenewSerializer.
	/// </summary>
	internal class RenewSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private Renew _renew;

		internal RenewSerializer( ISerializableElement element )
		{
			_renew = (Renew)element;
		}

		public void Read(XmlReader reader)
		{
			reader.ReadStartElement("Renew", Namespaces.WSEventing);
			// The Expires constructor reads the child element, and ReadEndElement then expects the
			// closing Renew tag straight after it.
			_renew.Expires = new Expires( reader );
			reader.ReadEndElement();
		}

		public void Write(XmlWriter writer)
		{
			// Renew is never written without an Expires child, and the exception comes before any
			// output.
			if ( _renew.Expires == null )
				throw new NullReferenceException("Expires");

			writer.WriteStartElement("wse", "Renew", Namespaces.WSEventing );
			SerializerFactory.CreateWriter(_renew.Expires).Write( writer );
			writer.WriteEndElement();
		}
	}
}
