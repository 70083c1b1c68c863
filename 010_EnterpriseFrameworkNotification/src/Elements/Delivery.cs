/*
 * Models the delivery part of an eventing subscription: a delivery mode URI, an optional NotifyTo
 * endpoint, and, through the base list, address headers that can be looked up by name and
 * namespace. XML reading and writing go to the reader and writer that SerializerFactory creates
 * for the instance, so the element layout is defined by those serializers rather than here. Each
 * Is* property tests the mode against one fixed eventing mode URI.
 */
#pragma warning disable 1591

using System;
using System.Xml;
using System.Xml.Serialization;

using System.ServiceModel;
using System.ServiceModel.Channels;
using EnterpriseFramework.Notification.Serializers;
using System.Xml.Schema;


namespace EnterpriseFramework.Notification.Elements
{
	[XmlSchemaProvider(null, IsAny=true)]
	public class Delivery : HeaderCollection, ISerializableElement, IXmlSerializable
	{
		public string DeliveryMode { get; set; }

		public EndpointAddress NotifyTo { get; set; }

		/// <summary>
		/// The default is push mode with no NotifyTo endpoint.
		/// </summary>
		internal Delivery() : this("http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Push", null) {
		}

		internal Delivery(string mode, EndpointAddress notifyTo) {
			DeliveryMode = mode;
			NotifyTo = notifyTo;
		}

		/// <summary>
		/// The factory-made reader fills DeliveryMode and NotifyTo from the reader's current
		/// element.
		/// </summary>
		internal Delivery(XmlReader reader) {
			SerializerFactory.CreateReader(this).Read(reader);
		}

		public bool IsPushWithAck {
			get {
				// The comparison ignores case, so a mode URI written in other casing still
				// matches. A null DeliveryMode compares as less than any string, so every Is*
				// property returns false for it.
				return (string.Compare(this.DeliveryMode, "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/PushWithAck",true) == 0);
			}
		}

		public bool IsPush {
			get {
				return (string.Compare(this.DeliveryMode, "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Push", true) == 0);
			}
		}

		public bool IsWrapped {
			get {
				return (string.Compare(this.DeliveryMode, "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Wrap", true) == 0);
			}
		}

		public bool IsTrap {
			get {
				return (string.Compare(this.DeliveryMode, "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Trap", true) == 0);
			}
		}

		public bool IsPull {
			get {
				return (string.Compare(this.DeliveryMode, "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Pull", true) == 0);
			}
		}

		public bool IsBatch {
			get {
				return (string.Compare(this.DeliveryMode, "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Batch", true) == 0);
			}
		}

		#region IXmlSerializable Members
		XmlSchema IXmlSerializable.GetSchema() {
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader) {
			SerializerFactory.CreateReader(this).Read(reader);
		}

		void IXmlSerializable.WriteXml(XmlWriter writer) {
			SerializerFactory.CreateWriter(this).Write(writer);
		}
		#endregion
	}

	/// <summary>
	/// A plain list of address headers with lookup by exact name and namespace.
	/// </summary>
	public class HeaderCollection : System.Collections.Generic.List<AddressHeader>
	{
		/// <summary>
		/// A linear scan returns the first header whose name and namespace both match exactly, with
		/// case counted. A null name or namespace throws before the scan. With throwex false, a
		/// miss returns null instead of throwing.
		/// </summary>
		public AddressHeader Find(string name, string ns, bool throwex) {
			if(name == null)
				throw new ArgumentNullException("name");
			if(ns == null)
				throw new ArgumentNullException("ns");

			for(int i=0;i<this.Count;i++) {
				AddressHeader header = this[i];
				if(header.Name == name && header.Namespace == ns)
					return header;
			}

			if(throwex) {
				throw new System.Exception(string.Format("The header name={0}, ns={1} doesn't exist", name, ns));
			}

			return null;
		}

		public T GetValue<T>(string name, string ns, bool throwex) {
			AddressHeader header = Find(name, ns, throwex);
			// When throwex is false, a missing header gives default(T), for example null for
			// string or 0 for int.
			return (header != null) ? header.GetValue<T>() : default(T);
		}
	}
}
