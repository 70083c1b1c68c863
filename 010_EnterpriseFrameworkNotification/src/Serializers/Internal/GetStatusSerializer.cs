/*
 * Reads and writes the empty GetStatus request element, which carries no data, so the element
 * passed in is never stored.
 */
using System.Xml;

using System.ServiceModel;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	/// <summary>
	/// GetStatus Serializer
	/// </summary>
	internal class GetStatusSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		internal GetStatusSerializer( ISerializableElement element )
		{
			// Needs nothing.
		}

		public void Read(XmlReader reader)
		{
			reader.MoveToContent();
			// The flag has to be taken before ReadStartElement. For <GetStatus/> that call
			// consumes the whole element, so a second ReadEndElement would be wrong there and is
			// only made for <GetStatus></GetStatus>.
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement("GetStatus", Namespaces.WSEventing);
			if (!isEmpty)
				reader.ReadEndElement();
		}

		public void Write(XmlWriter writer)
		{
			writer.WriteStartElement("wse", "GetStatus", Namespaces.WSEventing );
			writer.WriteEndElement();
		}
	}
}
