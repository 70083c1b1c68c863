/*
 * Serializers for the subscription manager reference, the stored Subscription, the supported
 * delivery modes and dialects, and the empty Unsubscribe body. Every class except the Unsubscribe
 * one keeps the cast element it was built for, and reads and writes that element. The shared
 * endpoint reference helpers handle eventing-namespace elements that hold a WS-Addressing 1.0
 * Address and optional ReferenceParameters; each parameter becomes an AddressHeader carrying its
 * text. Subscription reading walks the child elements by name and hands each one to its own
 * reader.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using EnterpriseFramework.Notification.Elements;


namespace EnterpriseFramework.Notification.Serializers.Internal
{
	internal class SubscriptionManagerSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private const string WSAddressing10 = "http://www.w3.org/2005/08/addressing";

		private SubscriptionManager _mng;

		internal SubscriptionManagerSerializer(ISerializableElement element) {
			_mng = (SubscriptionManager)element;
		}

		public void Read(XmlReader reader) {
			_mng.EndpointAddress = ReadEndpointReference(reader, "SubscriptionManager");
		}

		/// <summary>
		/// Reads the endpoint reference element of this name in the eventing namespace (the
		/// SubscriptionManager, a NotifyTo, an EndTo).
		/// </summary>
		internal static EndpointAddress ReadEndpointReference(XmlReader reader, string name) {
			// The whole element, including its start and end tags, is consumed, so the reader ends
			// after it. Read by hand, since Mono's EndpointAddress.ReadFrom cannot read reference
			// parameters; each one is kept with its text, as the Identifier is.
			reader.ReadStartElement(name, "http://schemas.xmlsoap.org/ws/2004/08/eventing");
			// Address must be the first child, or ReadElementString throws. A relative URI string
			// also throws in the Uri constructor.
			Uri address = new Uri(reader.ReadElementString("Address", WSAddressing10));
			List<AddressHeader> headers = new List<AddressHeader>();
			// An empty ReferenceParameters element is not entered here; the skip loop below
			// consumes it instead.
			if(reader.IsStartElement("ReferenceParameters", WSAddressing10) && !reader.IsEmptyElement) {
				reader.ReadStartElement();
				while(reader.IsStartElement()) {
					// XNode.ReadFrom consumes the whole parameter element and leaves the reader on
					// the next node, which advances the loop. Only the joined text is kept, so
					// attributes and nested markup are dropped.
					XElement parameter = (XElement)XNode.ReadFrom(reader);
					headers.Add(AddressHeader.CreateAddressHeader(parameter.Name.LocalName, parameter.Name.NamespaceName, parameter.Value));
				}
				reader.ReadEndElement();
			}
			// Any remaining children are skipped so that the reader reaches the end tag.
			while(reader.IsStartElement())
				reader.Skip();
			reader.ReadEndElement();
			return new EndpointAddress(address, headers.ToArray());
		}

		public void Write(XmlWriter writer) {
			// With no address, nothing is written, not even an empty element.
			if(_mng.EndpointAddress != null)
				WriteEndpointReference(writer, "SubscriptionManager", _mng.EndpointAddress);
		}

		/// <summary>
		/// Writes the address as an endpoint reference element of this name in the eventing
		/// namespace.
		/// </summary>
		internal static void WriteEndpointReference(XmlWriter writer, string name, EndpointAddress address) {
			// Written by hand as a WS-Addressing 1.0 endpoint reference, since Mono's
			// EndpointAddress.WriteTo leaves out the reference parameters (the Identifier, custom
			// headers).
			writer.WriteStartElement("wse", name, "http://schemas.xmlsoap.org/ws/2004/08/eventing");
			// AbsoluteUri throws for a relative Uri, so the address must be absolute.
			writer.WriteElementString("wsa", "Address", WSAddressing10, address.Uri.AbsoluteUri);
			// ReferenceParameters is written only when there are headers; the reader treats the
			// element as optional.
			if(address.Headers.Count > 0) {
				writer.WriteStartElement("wsa", "ReferenceParameters", WSAddressing10);
				foreach(AddressHeader header in address.Headers)
					header.WriteAddressHeader(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}

	internal class SubscriptionSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private Subscription sub;

		internal SubscriptionSerializer(ISerializableElement element) {
			sub = (Subscription)element;
		}

		public void Read(XmlReader reader) {
			reader.ReadStartElement("Subscription", "http://schemas.xmlsoap.org/ws/2004/08/eventing");

			// Children may come in any order. Each branch consumes its element, and MoveToContent
			// skips whitespace before the end-tag test runs again.
			while(reader.NodeType != XmlNodeType.EndElement) {
                if (reader.IsStartElement("SubscriptionManager", "http://schemas.xmlsoap.org/ws/2004/08/eventing")) {
					sub.Manager = new SubscriptionManager(reader);
				}
				else if(reader.IsStartElement("EndTo", "http://schemas.xmlsoap.org/ws/2004/08/eventing")) {
					sub.EndTo = EndpointAddress.ReadFrom(AddressingVersion.WSAddressing10, reader);
				}
                else if (reader.IsStartElement("Delivery", "http://schemas.xmlsoap.org/ws/2004/08/eventing")) {
					sub.Delivery = new Delivery(reader);
				}
				else if(reader.IsStartElement("Expires", "http://schemas.xmlsoap.org/ws/2004/08/eventing")) {
					// The text is parsed as an xs:dateTime, so a duration here fails to parse.
					sub.Expires = reader.ReadElementContentAsDateTime();
				}
				else if(reader.IsStartElement("Filter", "http://schemas.xmlsoap.org/ws/2004/08/eventing")) {
					// The Filter element is read into the existing Filter object rather than into
					// a new one.
					SerializerFactory.CreateReader(sub.Filter).Read(reader);
				}
				reader.MoveToContent();
			}

			reader.ReadEndElement();
		}

		public void Write(XmlWriter writer) {
			// Children are written in the order manager, EndTo, Delivery, Expires, Filter, each
			// one only when set.
			writer.WriteStartElement("wse", "Subscription", "http://schemas.xmlsoap.org/ws/2004/08/eventing");

			if(sub.Manager != null)
				SerializerFactory.CreateWriter(sub.Manager).Write(writer);
			
			if(sub.EndTo != null)
				sub.EndTo.WriteTo(AddressingVersion.WSAddressing10, writer, "EndTo", "http://schemas.xmlsoap.org/ws/2004/08/eventing");

			if(sub.Delivery != null)
				SerializerFactory.CreateWriter(sub.Delivery).Write(writer);

			// MinValue counts as unset and writes no Expires element. On reading, the property
			// then keeps its default MinValue, so an unset expiry round-trips.
			if(sub.Expires != DateTime.MinValue)
				writer.WriteElementString("Expires", "http://schemas.xmlsoap.org/ws/2004/08/eventing", XmlConvert.ToString(sub.Expires, XmlDateTimeSerializationMode.Utc));

			if(sub.Filter != null)
				SerializerFactory.CreateWriter(sub.Filter).Write(writer);

			writer.WriteEndElement();
		}
	}

	internal class SupportedDeliveryModeSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		private SupportedDeliveryMode _mode;

		internal SupportedDeliveryModeSerializer(ISerializableElement element) {
			_mode = (SupportedDeliveryMode)element;
		}

		/// <summary>
		/// Each Mode child inside the element is added as one mode.
		/// </summary>
		public void Read(XmlReader reader) {
			reader.ReadStartElement("SupportedDeliveryMode", "http://schemas.xmlsoap.org/ws/2004/08/eventing");

			while(reader.NodeType != XmlNodeType.EndElement) {
				// The current child is read as text whatever its name, and the reader moves past
				// it.
				_mode.Modes.Add(reader.ReadElementContentAsString());
				reader.MoveToContent();
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Writes the Mode children only: the SupportedDeliveryMode element around them is written by
		/// the serializer, from the type's XmlRoot.
		/// </summary>
		public void Write(XmlWriter writer) {
			// The Count test only skips the loop; an empty or null list writes no children either
			// way.
			if(_mode.Modes != null && _mode.Modes.Count > 0) {
				foreach(string mode in _mode.Modes) {
					writer.WriteElementString("Mode", mode);
				}
			}
		}

	}

	internal class SupportedDialectSerializer : IElementSerializer,IElementReader, IElementWriter
	{
		private SupportedDialect _dialect;

		internal SupportedDialectSerializer(ISerializableElement element) {
			_dialect = (SupportedDialect)element;
		}

		public void Read(XmlReader reader) {
			reader.ReadStartElement("SupportedDialect", "http://schemas.xmlsoap.org/ws/2004/08/eventing");

			while(reader.NodeType != XmlNodeType.EndElement) {
				// As with the delivery modes, each child's text becomes one dialect string,
				// whatever the child's name.
				_dialect.Dialects.Add(reader.ReadElementContentAsString());
				reader.MoveToContent();
			}

			reader.ReadEndElement();
		}

		public void Write(XmlWriter writer) {
			if(_dialect.Dialects != null && _dialect.Dialects.Count > 0) {
				foreach(string dialect in _dialect.Dialects) {
					// Each dialect becomes one Dialect child. The enclosing element is not written
					// here, as with the delivery modes.
					writer.WriteElementString("Dialect", dialect);
				}
			}
		}
	}

	internal class UnsubscribeSerializer : IElementSerializer, IElementReader, IElementWriter
	{
		internal UnsubscribeSerializer(ISerializableElement element) {
		}

		public void Read(XmlReader reader) {
			reader.MoveToContent();
			// IsEmptyElement has to be taken before ReadStartElement moves past the start tag. For
			// an empty Unsubscribe there is no end tag, and reading one would throw.
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement("Unsubscribe", "http://schemas.xmlsoap.org/ws/2004/08/eventing");
			if (!isEmpty)
				reader.ReadEndElement();
		}

		public void Write(XmlWriter writer) {
			// The body has no content, so only an empty Unsubscribe element is written.
			writer.WriteStartElement("wse", "Unsubscribe", "http://schemas.xmlsoap.org/ws/2004/08/eventing");
			writer.WriteEndElement();
		}
	}


}
