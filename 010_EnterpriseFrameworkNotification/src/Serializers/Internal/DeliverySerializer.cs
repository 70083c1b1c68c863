/*
 * Reads and writes a WS-Eventing Delivery element to and from the Delivery object passed to the
 * constructor, which casts it, so it must be a Delivery. Read fills that object in place and Write
 * emits it. The NotifyTo endpoint reference goes through SubscriptionManagerSerializer's shared
 * read and write helpers.
 */
using System.Xml;
using System.ServiceModel;
using System.ServiceModel.Channels;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	/// <summary>
	/// Delivery element: the delivery mode as its Mode attribute and the NotifyTo endpoint
	/// reference as its child.
	/// </summary>
	internal class DeliverySerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private Delivery _delivery;

		internal DeliverySerializer( ISerializableElement element )
		{
			_delivery = (Delivery)element;
		}

		public void Read(XmlReader reader)
		{
			// Without a Mode attribute the mode is Push.
			string mode = reader.GetAttribute("Mode");
			_delivery.DeliveryMode = (mode != null) ? mode : NotificationDeliveryMode.PushDeliveryMode;

			// An empty element has no end tag, so it returns straight after the start tag;
			// otherwise the loop and ReadEndElement below would run on whatever follows and
			// consume the parent's end tag.
			if ( reader.IsEmptyElement )
			{
				reader.ReadStartElement("Delivery", Namespaces.WSEventing);
				return;
			}

			reader.ReadStartElement("Delivery", Namespaces.WSEventing);
			// Children other than NotifyTo are skipped, and MoveToContent passes whitespace and
			// comments so the test sees the next element or the closing tag.
			while( reader.NodeType != XmlNodeType.EndElement )
			{
				if( reader.IsStartElement("NotifyTo", Namespaces.WSEventing ) )
					_delivery.NotifyTo = SubscriptionManagerSerializer.ReadEndpointReference(reader, "NotifyTo");
				else
					reader.Skip();
				reader.MoveToContent();
			}
			reader.ReadEndElement();
		}

		public void Write(XmlWriter writer)
		{
			writer.WriteStartElement("wse", "Delivery", Namespaces.WSEventing);
			// Mode is left out when null, so reading the element back gives Push.
			if ( _delivery.DeliveryMode != null )
				writer.WriteAttributeString("Mode", _delivery.DeliveryMode);
			if ( _delivery.NotifyTo != null )
				SubscriptionManagerSerializer.WriteEndpointReference(writer, "NotifyTo", _delivery.NotifyTo);
			writer.WriteEndElement();
		}
	}
}
