/*
 * Maps a RenewResult to a RenewResponse element whose only child is Expires. It is the same
 * wrapper shape as the GetStatus response, just with a different element name, and the Expires
 * part is always handled by the Expires type and its serializer.
 */
using System;
using System.ServiceModel;

using System.Xml;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	/// <summary>
	/// Summary description for RenewResultSerializer.
	/// </summary>
	internal class RenewResultSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private RenewResult _res;

		internal RenewResultSerializer( ISerializableElement element )
		{
			_res = (RenewResult)element;
		}

		public void Read(XmlReader reader)
		{
			// ReadStartElement throws unless the current element is RenewResponse in the
			// WS-Eventing namespace, so any other body is rejected before the Expires is read.
			reader.ReadStartElement("RenewResponse", Namespaces.WSEventing);
			_res.Expires = new Expires( reader );
			reader.ReadEndElement();
		}

		public void Write(XmlWriter writer)
		{
			// A response without an expiry is refused before the opening tag is written.
			if ( _res.Expires == null )
				throw new NullReferenceException("Expires");

			writer.WriteStartElement("wse", "RenewResponse", Namespaces.WSEventing );
			SerializerFactory.CreateWriter(_res.Expires).Write( writer );
			writer.WriteEndElement();
		}
	}
}
