/*
 * Picks the serializer for each notification element type, and also turns any object into indented
 * XML text. Elements call CreateReader or CreateWriter and then Read or Write, and most element
 * serializers in turn call back here for their child elements. Each call builds a fresh serializer
 * bound to the element it was given, so no state is shared between calls. Any type not listed,
 * null included, throws.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace EnterpriseFramework.Notification.Serializers
{
	/// <summary>
	/// Creates serializers for notification elements.
	/// </summary>
	public class SerializerFactory
	{

		/// <summary>
		/// XmlSerializer is built from the runtime type of the object. For a type that implements
		/// IXmlSerializable, such as SupportedDialect, it calls that type's WriteXml, which comes
		/// back to CreateWriter. The text builds up in the StringBuilder behind the StringWriter,
		/// and the result is the full indented XML as a string.
		/// </summary>
		public static string GetStringOf(Object thisObject)
		{
			StringBuilder sb = new StringBuilder ();
			XmlTextWriter xmlwriter = new XmlTextWriter(new StringWriter(sb));

			xmlwriter.Formatting = Formatting.Indented;
			XmlSerializer s = new XmlSerializer(thisObject.GetType());

			s.Serialize(xmlwriter, thisObject);
			return sb.ToString();
		}

		/// <summary>
		/// CreateWriter and CreateReader return the same kind of object, because every serializer
		/// implements both the reader and the writer interface, and each call only exposes one side
		/// of it.
		/// </summary>
		public static IElementWriter CreateWriter( ISerializableElement element )
		{
			return create( element );
		}

		public static IElementReader CreateReader( ISerializableElement element )
		{
			return create( element );
		}

		/// <summary>
		/// The type checks run in order and the first match wins, so a new element type needs its
		/// own line here. For a null element, every is test is false, so the call ends at the
		/// exception.
		/// </summary>
		private static IElementSerializer create( ISerializableElement element )
		{
			if ( element is EnterpriseFramework.Notification.Elements.Delivery )
				return new EnterpriseFramework.Notification.Serializers.Internal.DeliverySerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.Expires )
				return new EnterpriseFramework.Notification.Serializers.Internal.ExpiresSerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.Status )
				return new EnterpriseFramework.Notification.Serializers.Internal.GetStatusSerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.StatusResult )
				return new EnterpriseFramework.Notification.Serializers.Internal.GetStatusResultSerializer( element );
			if ( element is Elements.Identifier )
				return new EnterpriseFramework.Notification.Serializers.Internal.IdentifierSerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.Renew )
				return new EnterpriseFramework.Notification.Serializers.Internal.RenewSerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.RenewResult )
				return new EnterpriseFramework.Notification.Serializers.Internal.RenewResultSerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.Subscribe )
				return new EnterpriseFramework.Notification.Serializers.Internal.SubscribeBodySerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.SubscribeResult )
				return new EnterpriseFramework.Notification.Serializers.Internal.SubscribeResultSerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.Subscription )
				return new EnterpriseFramework.Notification.Serializers.Internal.SubscriptionSerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.SubscriptionEnd )
				return new EnterpriseFramework.Notification.Serializers.Internal.SubscriptionEndSerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.SubscriptionManager )
				return new EnterpriseFramework.Notification.Serializers.Internal.SubscriptionManagerSerializer( element );
			if ( element is EnterpriseFramework.Notification.Elements.Unsubscribe )
				return new EnterpriseFramework.Notification.Serializers.Internal.UnsubscribeSerializer( element );

			if ( element is SupportedDeliveryMode )
				return new EnterpriseFramework.Notification.Serializers.Internal.SupportedDeliveryModeSerializer( element );
			if ( element is SupportedDialect )
				return new EnterpriseFramework.Notification.Serializers.Internal.SupportedDialectSerializer( element );

			if ( element is Elements.Filter )
				return new EnterpriseFramework.Notification.Serializers.Internal.FilterSerializer( element );

			// This is reached for a null element and for any type not listed above.
			throw new Exception("Could not find serializer");
		}
	}
}
