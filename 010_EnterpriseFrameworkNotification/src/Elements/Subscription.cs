/*
 * Defines the eventing messages for subscribe, renew and get-status, their results, and the stored
 * Subscription record. Each request and response is an unwrapped message contract that derives
 * from its body type and returns itself as Body. Setting Body therefore copies another instance's
 * fields into this object instead of replacing it. The body types serialize through the
 * factory-made readers and writers, and Subscription is built from a Subscribe plus a manager,
 * with Expires resolved to an absolute time.
 */
#pragma warning disable 1591

using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using EnterpriseFramework.Notification.Serializers;


namespace EnterpriseFramework.Notification.Elements
{
	[MessageContract(IsWrapped=false)]
	public class SubscribeRequest : Subscribe
	{
		/// <summary>
		/// The topic travels as a SOAP header in the framework's own namespace, outside the
		/// Subscribe body.
		/// </summary>
		[MessageHeader(Name="SubscriptionTopic", Namespace="http://EnterpriseFramework/schemas/ws/2004/08/notification")]
        public string SubscriptionTopic { get; set; }

		[MessageBodyMember(Name="Subscribe", Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", Order=0)]
		public Subscribe Body {
			// Returning this makes the message body this object's own Subscribe fields.
			get {
				return this;
			}
			set {
				// The assignment copies the fields of value; a null value leaves them unchanged.
				Copy(value);
			}
		}

		/// <summary>
		/// This chains to the parameterless Subscribe, so the request starts with an empty Filter,
		/// a push-mode Delivery, no EndTo and a null Expires.
		/// </summary>
		internal SubscribeRequest() {
		}

		internal SubscribeRequest(Subscribe subscribe) {
			// The base defaults are set first and then replaced by the copied fields, including
			// any nulls in subscribe.
			Body = subscribe;
		}

	}

	[MessageContract(IsWrapped=false)]
	public class SubscribeResponse : SubscribeResult
	{
		[MessageBodyMember(Name="SubscribeResponse", Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", Order=0)]
		public SubscribeResult Body
	{
			// As with the request, Body is this object, so the reply body carries its own manager
			// and expiry.
			get {
				return this;
			}
			set {
				Copy(value);
			}
		}

		/// <summary>
		/// The fields are set directly, so Body returns them at once with no copy needed.
		/// </summary>
		public SubscribeResponse(SubscriptionManager manager, Expires expire) {
			this.SubscriptionManager = manager;
			this.Expires = expire;
		}

		internal SubscribeResponse() {
		}

		internal SubscribeResponse(SubscribeResult result) {
			// A null result leaves both fields unset.
			Body = result;
		}
	}

	[MessageContract]
	[XmlSchemaProvider(null, IsAny=true)]
	public class SubscribeResult : ISerializableElement, IXmlSerializable
	{
		/// <summary>
		/// The address to which later renew, status and unsubscribe calls can be sent, as carried
		/// in the subscribe reply.
		/// </summary>
		public SubscriptionManager SubscriptionManager {
			get;
			set;
		}

		public Expires Expires {
			get;
			set;
		}

		internal SubscribeResult() {
		}

		internal SubscribeResult(SubscribeResult result) {
			Copy(result);
		}

		internal SubscribeResult(SubscriptionManager manager, Expires expires) {
			this.SubscriptionManager = manager;
			this.Expires = expires;
		}

		internal SubscribeResult(XmlReader reader) {
			SerializerFactory.CreateReader(this).Read(reader);
		}

		/// <summary>
		/// Copies references, not clones, so the manager and Expires objects end up shared by both
		/// instances. A null argument changes nothing.
		/// </summary>
		internal void Copy(SubscribeResult result) {
			if(result != null) {
				this.SubscriptionManager = result.SubscriptionManager;
				this.Expires = result.Expires;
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

		public override string ToString() {
			return SerializerFactory.GetStringOf(this);
		}
	}

	[MessageContract]
	[XmlSchemaProvider(null, IsAny=true)]
	public class Subscribe : ISerializableElement, IXmlSerializable
	{
		public EndpointAddress EndTo {
			get;
			set;
		}

		public Delivery Delivery {
			get;
			set;
		}

		public Expires Expires {
			get;
			set;
		}
		
		public Filter Filter {
			get;
			set;
		}

		/// <summary>
		/// Default subscribe: an empty Filter, a Delivery in its default push mode, no EndTo, and
		/// Expires left null.
		/// </summary>
		internal Subscribe() : this(new Filter(), new Delivery(), null) {
		}

		internal Subscribe(Filter filter, Delivery delivery, EndpointAddress endTo) {
			this.Filter = filter;
			this.Delivery = delivery;
			this.EndTo = endTo;
		}

		internal Subscribe(Subscribe subscribe) {
			Copy(subscribe);
		}

		internal Subscribe(XmlReader reader) {
			SerializerFactory.CreateReader(this).Read(reader);
		}

		/// <summary>
		/// A shallow copy of all four fields. Fields that are null in the source become null here
		/// as well.
		/// </summary>
		internal void Copy(Subscribe subscribe) {
			if(subscribe != null) {
				this.EndTo = subscribe.EndTo;
				this.Delivery = subscribe.Delivery;
				this.Expires = subscribe.Expires;
				this.Filter = subscribe.Filter;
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

		public override string ToString() {
			return SerializerFactory.GetStringOf(this);
		}
	}

	[MessageContract(IsWrapped=false)]
	public class RenewRequest : Renew
	{
		/// <summary>
		/// The subscription's Identifier is sent as a message header, separate from the Renew body.
		/// </summary>
		[MessageHeader]
		public Identifier Identifier {
			get;
			set;
		}

		[MessageBodyMember(Name="Renew", Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", Order=0)]
		public Renew Body {
			get {
				return this;
			}
			set {
				Copy(value);
			}
		}

		internal RenewRequest() {
			// A freshly generated Identifier is set, so Identifier is never null after this
			// constructor; it does not name any existing subscription.
			Identifier = new Identifier();
		}

		internal RenewRequest(Identifier id, Renew renew) {
			this.Identifier = id;
			// The Identifier is set before the body copy, and the copy leaves it alone, since
			// Renew holds only Expires.
			Body = renew;
		}

	}

	[MessageContract(IsWrapped=false)]
	public class RenewResponse : RenewResult
	{
		/// <summary>
		/// Body is this object, so the renew reply body is its own Expires.
		/// </summary>
		[MessageBodyMember(Name="RenewResponse", Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", Order=0)]
		public RenewResult Body
		{
			get {
				return this;
			}
			set {
				Copy(value);
			}
		}

		/// <summary>
		/// The granted expiry is set directly on the reply.
		/// </summary>
		public RenewResponse(Expires expires) {
			this.Expires = expires;
		}

		internal RenewResponse() {
		}

		internal RenewResponse(RenewResult result) {
			Body = result;
		}

	}

	[MessageContract]
	[XmlSchemaProvider(null, IsAny=true)]
	public class RenewResult : ISerializableElement, IXmlSerializable
	{
		public Expires Expires {
			get;
			set;
		}

		internal RenewResult() {
		}

		internal RenewResult(RenewResult result) {
			Copy(result);
		}

		internal RenewResult(Expires expires) {
			this.Expires = expires;
		}

		/// <summary>
		/// Only the Expires reference is copied; a null argument leaves the current value.
		/// </summary>
		internal void Copy(RenewResult result) {
			if(result != null) {
				this.Expires = result.Expires;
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

		public override string ToString() {
			return SerializerFactory.GetStringOf(this);
		}
	}

	[MessageContract]
	[XmlSchemaProvider(null, IsAny=true)]
	public class Renew : ISerializableElement, IXmlSerializable
	{
		/// <summary>
		/// The requested new expiry. It may be null, as in the parameterless constructor.
		/// </summary>
		public Expires Expires {
			get;
			set;
		}

		internal Renew() {
		}

		internal Renew(Renew renew) {
			Copy(renew);
		}

		internal Renew(Expires expires) {
			this.Expires = expires;
		}

		internal void Copy(Renew renew) {
			if(renew != null) {
				this.Expires = renew.Expires;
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

		public override string ToString() {
			return SerializerFactory.GetStringOf(this);
		}
	}

	[MessageContract(IsWrapped=false)]
	public class StatusRequest : Status
	{
		/// <summary>
		/// Unlike RenewRequest, the header's name and namespace are given explicitly as the
		/// eventing Identifier.
		/// </summary>
		[MessageHeader(Name="Identifier", Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing")]
		public Identifier Identifier {
			get;
			set;
		}

		[MessageBodyMember(Name="GetStatus", Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", Order=0)]
		public Status Body {
			get {
				return this;
			}
			set {
				Copy(value);
			}
		}

		internal StatusRequest() {
			// A new random Identifier is set, as in RenewRequest, so the header is never null.
			Identifier = new Identifier();
		}

		internal StatusRequest(Identifier id) {
			this.Identifier = id;
		}

		internal StatusRequest(Identifier id, Status status) {
			this.Identifier = id;
			// Status has no fields, so the body copy changes nothing and only the Identifier
			// carries data.
			Body = status;
		}

	}

	[MessageContract(IsWrapped=false)]
	public class StatusResponse : StatusResult
	{
		/// <summary>
		/// Body is this object, so the status reply body is its own Expires.
		/// </summary>
		[MessageBodyMember(Name="GetStatusResponse", Namespace="http://schemas.xmlsoap.org/ws/2004/08/eventing", Order=0)]
		public StatusResult Body
		{
			get {
				return this;
			}
			set {
				Copy(value);
			}
		}

		internal StatusResponse(){}

		/// <summary>
		/// The subscription's expiry is set directly on the reply.
		/// </summary>
		public StatusResponse(Expires expires) {
			this.Expires = expires;
		}

		internal StatusResponse(StatusResult result) {
			Body = result;
		}
	}

	[MessageContract]
	[XmlSchemaProvider(null, IsAny=true)]
	public class StatusResult : ISerializableElement, IXmlSerializable
	{
		public Expires Expires {
			get;
			set;
		}

		internal StatusResult() {
		}

		internal StatusResult(StatusResult result) {
		}

		internal StatusResult(Expires expires) {
			this.Expires = expires;
		}

		/// <summary>
		/// Copies the Expires reference; a null argument is ignored.
		/// </summary>
		public void Copy(StatusResult result) {
			if(result != null) {
				this.Expires = result.Expires;
			}
		}

		#region IXmlSerializable Members
		/// <summary>
		/// In this class these members are public methods rather than explicit interface
		/// implementations, so they can be called on the object directly.
		/// </summary>
		public XmlSchema GetSchema() {
			return null;
		}

		public void ReadXml(XmlReader reader) {
			SerializerFactory.CreateReader(this).Read(reader);
		}

		public void WriteXml(XmlWriter writer) {
			SerializerFactory.CreateWriter(this).Write(writer);
		}
		#endregion

		public override string ToString() {
			return SerializerFactory.GetStringOf(this);
		}

	}

	[MessageContract]
	[XmlSchemaProvider(null, IsAny=true)]
	public class Status : ISerializableElement, IXmlSerializable
	{
		/// <summary>
		/// GetStatus has no fields, so the serializers read and write only the element itself.
		/// </summary>
		internal Status(){}

		internal Status(Status status) {
			Copy(status);
		}

		internal void Copy(Status status) {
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

		public override string ToString() {
			return SerializerFactory.GetStringOf(this);
		}
	}

	/// <summary>
	/// Stored form of a subscription. Unlike Subscribe, Expires is an absolute DateTime, and
	/// DateTime.MinValue stands for not set, which the serializer uses to leave the element out.
	/// </summary>
	[XmlSchemaProvider(null, IsAny=true)]
	public class Subscription : ISerializableElement, IXmlSerializable
	{
		public bool IsReadOnly {
			get;
			set;
		}

		public SubscriptionManager Manager {
			get;
			set;
		}

		public EndpointAddress EndTo {
			get;
			set;
		}

		public Delivery Delivery {
			get;
			set;
		}

		public DateTime Expires {
			get;
			set;
		}
		
		public Filter Filter {
			get;
			set;
		}

		internal Subscription() {
		}

		/// <summary>
		/// Reading subscribe.Expires.Value turns a duration into an absolute UTC time and also
		/// rewrites that Expires object's text as the date-time. subscribe.Expires must not be
		/// null. The Delivery, Filter and EndTo objects are shared with subscribe, not cloned.
		/// </summary>
		public Subscription(Subscribe subscribe, SubscriptionManager manager) {
			Manager = manager;
			EndTo = subscribe.EndTo;
			Delivery = subscribe.Delivery;
			Expires = subscribe.Expires.Value;
			Filter = subscribe.Filter;
		}

		internal Subscription(XmlReader reader) {
			SerializerFactory.CreateReader(this).Read(reader);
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
}
