/*
 * Reads and writes the Subscribe request body, with its optional EndTo, Delivery, Expires and
 * Filter children. Reading accepts these children in any order and skips unknown ones, while
 * writing emits them in a fixed order and only when they are set. EndTo goes through
 * SubscriptionManagerSerializer's endpoint helpers, and the other children go through
 * SerializerFactory.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	/// <summary>
	/// Subscribe Body serializer implementation
	/// </summary>
	internal class SubscribeBodySerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private Subscribe _body;
		internal SubscribeBodySerializer( ISerializableElement body )
		{
			_body = (Subscribe)body;
		}

		public void Read(XmlReader reader)
		{
			reader.ReadStartElement("Subscribe", Namespaces.WSEventing);
			// The loop runs until the closing Subscribe tag, and a later duplicate child
			// overwrites the earlier one.
			while( reader.NodeType != XmlNodeType.EndElement )
			{
				if( reader.IsStartElement("EndTo", Namespaces.WSEventing ) )
					_body.EndTo		= SubscriptionManagerSerializer.ReadEndpointReference(reader, "EndTo");
				else if( reader.IsStartElement("Delivery", Namespaces.WSEventing ) )
					_body.Delivery		= new Delivery( reader );
				else if( reader.IsStartElement("Expires", Namespaces.WSEventing ) )
					_body.Expires		= new Expires( reader );
				else if( reader.IsStartElement("Filter", Namespaces.WSEventing ) )
					SerializerFactory.CreateReader( _body.Filter ).Read( reader );
				else
					reader.Skip();
				// This skips whitespace and comments, so the NodeType test sees either the next
				// child element or the closing tag.
				reader.MoveToContent();
			}
			// The closing Subscribe tag is consumed here, leaving the reader on whatever follows
			// the body.
			reader.ReadEndElement();
		}

		public void Write(XmlWriter writer)
		{
			writer.WriteStartElement("wse", "Subscribe", Namespaces.WSEventing );
			// Output order is EndTo, Delivery, Expires, then Filter, and any child that is null is
			// left out.
			if ( _body.EndTo != null )
				SubscriptionManagerSerializer.WriteEndpointReference(writer, "EndTo", _body.EndTo);
			if( _body.Delivery != null )
				SerializerFactory.CreateWriter(_body.Delivery).Write( writer );
			if( _body.Expires != null )
				SerializerFactory.CreateWriter(_body.Expires).Write( writer );
			if( _body.Filter != null )
				SerializerFactory.CreateWriter(_body.Filter).Write( writer );
			writer.WriteEndElement();
		}
	}
}
