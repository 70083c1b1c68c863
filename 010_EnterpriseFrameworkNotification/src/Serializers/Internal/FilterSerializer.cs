/*
 * Maps a Filter object to and from a wse:Filter element. On read, it takes the Dialect attribute,
 * keeps any attribute whose name has a colon as a namespace declaration, and uses the text as the
 * query. On write, it emits those declarations again before Dialect and the query text.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

using System.Collections;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	internal class FilterSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private Filter _filter;

		public FilterSerializer(ISerializableElement element)
		{
			_filter = (Filter)element;
		}

		public void Read(XmlReader reader)
		{
			if (reader.MoveToFirstAttribute())
			{
				// Each attribute is visited once, and the reader is left on an attribute when the
				// loop ends.
				do
				{
					string name = reader.Name;
					if (name == "Dialect")
					{
						_filter.Dialect = reader.Value;
					}
					else
					{
						// A continue inside a do-while jumps to the while test, so unprefixed
						// attributes are skipped and the loop moves on to the next attribute.
						if (name.IndexOf(':') == -1)
						{
							continue;
						}
						// The part after the colon is the key, so xmlns:ns1="urn:x" is stored as
						// ns1 -> urn:x.
						_filter.Namespaces.Add(name.Split(':')[1], reader.Value);
					}
				}
				while (reader.MoveToNextAttribute());
			}
			else
				throw new Exception("Dialect attribute is required");

			// Reading the content must start from the element, not from the last attribute
			// visited.
			reader.MoveToElement();
			_filter.Query = reader.ReadElementContentAsString();
		}

		public void Write(XmlWriter writer)
		{
			writer.WriteStartElement("wse", "Filter", Namespaces.WSEventing);

			foreach (DictionaryEntry entry in _filter.Namespaces)
			{
				writer.WriteAttributeString("xmlns", entry.Key.ToString(), null, entry.Value.ToString());
			}

			writer.WriteAttributeString("Dialect", _filter.Dialect);
			writer.WriteValue(_filter.Query);
			writer.WriteEndElement();
		}
	}
}
