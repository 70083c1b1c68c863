/*
 * Reads and writes the SubscribeResponse body, holding the SubscriptionManager followed by the
 * Expires, for a SubscribeResult object. Reading requires both children, in that order. Writing
 * leaves out either one when it is null and still emits the wrapper.
 */
using System.Xml;
using System.ServiceModel;
using System.ServiceModel.Channels;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	/// <summary>
	/// SubscribeResultSerializer class implementation
	/// </summary>
	internal class SubscribeResultSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private SubscribeResult result;

		internal SubscribeResultSerializer( ISerializableElement element )
		{
			result = (SubscribeResult)element;
		}

		public void Read(XmlReader reader)
		{
			reader.ReadStartElement("SubscribeResponse", Namespaces.WSEventing);
			// The order of these two reads matters, because each constructor reads from the
			// current reader position in turn.
			result.SubscriptionManager	= new SubscriptionManager( reader );
			result.Expires				= new Expires( reader );
			reader.ReadEndElement();
		}

		public void Write(XmlWriter writer)
		{
			writer.WriteStartElement("wse", "SubscribeResponse", Namespaces.WSEventing );
			// A null child is left out rather than rejected, so the response can be written
			// without one or both children.
			if ( result.SubscriptionManager != null )
			{
				SerializerFactory.CreateWriter(result.SubscriptionManager).Write(writer);
			}
			if ( result.Expires != null )
			{
				SerializerFactory.CreateWriter(result.Expires).Write( writer );
			}
			writer.WriteEndElement();
		}
	}
}
