/*
 * Reads and writes a GetStatusResponse wrapper that holds exactly one Expires child, for a
 * StatusResult object. Both directions delegate the Expires part: reading passes the reader to the
 * Expires constructor, and writing uses the writer from SerializerFactory.
 */
using System;
using System.ServiceModel;

using System.Xml;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	/// <summary>
	/// Summary description for GetStatusResultSerializer.
	/// </summary>
	internal class GetStatusResultSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private StatusResult result;

		internal GetStatusResultSerializer( ISerializableElement element )
		{
			result = (StatusResult)element;
		}

		public void Read(XmlReader reader)
		{
			reader.ReadStartElement("GetStatusResponse", Namespaces.WSEventing);
			// The Expires constructor receives the reader positioned just inside the wrapper, and
			// must leave it on the closing tag for ReadEndElement.
			result.Expires = new Expires( reader );
			reader.ReadEndElement();
		}

		public void Write(XmlWriter writer)
		{
			// The check runs before anything is written, so a missing Expires never leaves a
			// half-written response element in the output.
			if ( result.Expires == null )
				throw new NullReferenceException("Expires");

			writer.WriteStartElement("wse", "GetStatusResponse", Namespaces.WSEventing );
			SerializerFactory.CreateWriter(result.Expires).Write( writer );
			writer.WriteEndElement();
		}
	}
}
