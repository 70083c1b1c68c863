/*
 * Reads and writes the WS-Eventing Expires element for an Expires object, copying its text
 * straight into and out of the object's internal _expires field without parsing or checking the
 * value.
 */
using System.Xml;
using System.ServiceModel;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	/// <summary>
	/// Summary description for ExpiresSerializer.
	/// </summary>
	internal class ExpiresSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private Expires _expires;

		internal ExpiresSerializer( ISerializableElement expires )
		{
			_expires = (Expires)expires;
		}

		public void Read(XmlReader reader)
		{
			// If the reader is not on an Expires start element, nothing is consumed and the field
			// keeps its previous value.
			if ( reader.IsStartElement("Expires", Namespaces.WSEventing ) )
			{
				_expires._expires = reader.ReadElementString( );
			}			
		}

		public void Write(XmlWriter writer)
		{
			// A null value writes no element at all, so the parent element simply has no Expires
			// child.
			if( _expires._expires != null )
			{
				writer.WriteElementString("wse", "Expires", Namespaces.WSEventing, _expires._expires);
			}
		}
	}
}
