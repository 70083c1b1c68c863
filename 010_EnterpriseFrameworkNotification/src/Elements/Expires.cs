/*
 * Holds a subscription expiry as its XML text: either an xs:duration (text starting with "P") or a
 * UTC xs:dateTime. Reading Value turns a duration into an absolute UTC time counted from the
 * current clock. It then stores that time in place of the duration, so later reads and the
 * validity checks treat the expiry as a date-time.
 */
#pragma warning disable 1591

using System;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;
using EnterpriseFramework.Notification.Serializers;
using System.Xml.Schema;


namespace EnterpriseFramework.Notification.Elements
{
	[XmlSchemaProvider(null, IsAny=true)]
	public class Expires : ISerializableElement, IXmlSerializable
	{
		internal string _expires = null;

		public DateTime Value {
			get {
				// Example: with "PT1H" read at 10:00 local time, the result is 11:00 local
				// converted to UTC. _expires then holds that date-time text, so a second read
				// returns the same instant instead of adding another hour.
				if(_expires.StartsWith("P")) {
					DateTime dt = DateTime.Now.Add(XmlConvert.ToTimeSpan(_expires));
					DateTime val = dt.ToUniversalTime();
					_expires = XmlConvert.ToString(val, XmlDateTimeSerializationMode.Utc);
					return val;
				}
				else
					return XmlConvert.ToDateTime(_expires, XmlDateTimeSerializationMode.Utc);
			}
			set {
				_expires = XmlConvert.ToString(value, XmlDateTimeSerializationMode.Utc);
			}
		}

		public Expires(DateTime dt) {
			_expires = XmlConvert.ToString(dt, XmlDateTimeSerializationMode.Utc);
		}

		public Expires(TimeSpan duration) {
			_expires = XmlConvert.ToString(duration);
		}

		internal Expires(XmlReader reader) {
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

		public bool IsValidTime(bool throwex) {
			// A duration always passes. A date-time passes unless it is earlier than the current
			// time.
			if(!_expires.StartsWith("P") && (DateTime.Parse(_expires) < DateTime.Now)) {
				if(throwex) {
					throw new FaultException("The expiration time requested is invalid.", FaultCode.CreateSenderFaultCode("InvalidExpirationType", "http://schemas.xmlsoap.org/ws/2004/08/eventing"));
				}
				else {
					// Setting the Expires to a default of one day.
					this.Value = DateTime.Now.AddDays(1);
				}


				return false;
			}
			else 
				return true;

		}

		public bool IsDurationTime(bool throwex) {
			// The test is textual: any value starting with "P" counts as a duration.
			if(_expires.StartsWith("P"))
				return true;
			else {
				if(throwex)
					throw new FaultException("Only expiration durations are supported.", FaultCode.CreateSenderFaultCode("UnsupportedExpirationType", "http://schemas.xmlsoap.org/ws/2004/08/eventing"));

				return false;
			}
		}
	}
}
