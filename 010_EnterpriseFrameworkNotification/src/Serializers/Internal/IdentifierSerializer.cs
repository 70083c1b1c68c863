/*
 * Reads and writes the Identifier element for an Identifier object, storing its text as a
 * UniqueId.
 */
using System.Xml;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	internal class IdentifierSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private Identifier _id;

		internal IdentifierSerializer( ISerializableElement element )
		{
			_id = (Identifier)element;
		}

		public void Read(XmlReader reader)
		{
			// This overload also checks the name and namespace, so any other element makes it
			// throw.
			_id.Value = new UniqueId( reader.ReadElementContentAsString(
				"Identifier", Namespaces.WSEventing ) );
		}

		public void Write(XmlWriter writer)
		{
			// The value is written back out as the UniqueId's string form.
			writer.WriteElementString("wse", "Identifier", Namespaces.WSEventing, _id.Value.ToString() );
		}
	}
}
