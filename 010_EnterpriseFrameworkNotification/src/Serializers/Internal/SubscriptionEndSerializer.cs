/*
 * Reads and writes the SubscriptionEnd message, which has a SubscriptionManager, a Code and an
 * optional Reason. The Reason is language-tagged with xml:lang, which maps to the object's
 * CultureInfo. The Code travels as the name of a SubscriptionEndCode member, so what Write emits,
 * Read can parse back.
 */
using System.Xml;
using System.ServiceModel;
using System.Globalization;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Serializers.Internal
{
	/// <summary>
	/// Subscription End Serializer
	/// </summary>
	internal class SubscriptionEndSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private SubscriptionEnd end;

		internal SubscriptionEndSerializer( ISerializableElement element )
		{
			end = (SubscriptionEnd)element;
		}


		public void Read(XmlReader reader)
		{
			reader.ReadStartElement("SubscriptionEnd", Namespaces.WSEventing );

			// manager
			end.SubscriptionManager = new SubscriptionManager( reader );

			// Code
			string sc = 
				reader.ReadElementString("Code", Namespaces.WSEventing );
			// Enum.Parse here is case-sensitive and throws ArgumentException for text that is not
			// a member name, so a Code written as Code.ToString() round-trips.
			end.Code = (SubscriptionEndCode)System.Enum.Parse(typeof(SubscriptionEndCode), sc);

			// locale
			reader.MoveToContent();
			// Reason is optional, and when it is missing, Reason and CultureInfo keep whatever
			// values they already had.
			if ( reader.IsStartElement("Reason", Namespaces.WSEventing ) )
			{
				// The xml:lang attribute has to be read while the reader is still on the start
				// tag, because ReadStartElement moves past the attributes. For example, "en-US"
				// becomes the CultureInfo for that culture.
				string lang = reader.GetAttribute("lang", "http://www.w3.org/XML/1998/namespace");
				reader.ReadStartElement("Reason", Namespaces.WSEventing );
				end.CultureInfo = new CultureInfo( lang );
				end.Reason = reader.ReadString();
				reader.ReadEndElement();
			}

			reader.ReadEndElement();
		}

		public void Write(XmlWriter writer)
		{
			writer.WriteStartElement("wse", "SubscriptionEnd", Namespaces.WSEventing);
			if ( end.SubscriptionManager != null )
				SerializerFactory.CreateWriter( end.SubscriptionManager ).Write( writer );
			writer.WriteElementString("wse", "Code", Namespaces.WSEventing, end.Code.ToString());

			// When Reason is set, CultureInfo is needed as well, because its Name becomes the
			// xml:lang value.
			if ( end.Reason != null )
			{
				writer.WriteStartElement("wse", "Reason", Namespaces.WSEventing);
				writer.WriteAttributeString("xml", "lang", "http://www.w3.org/XML/1998/namespace", end.CultureInfo.Name );
				writer.WriteString(end.Reason );
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
