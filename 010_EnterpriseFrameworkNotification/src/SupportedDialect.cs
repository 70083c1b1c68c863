/*
 * Holds the filter dialects that a source accepts and checks a requested dialect against them,
 * raising WS-Eventing sender faults when it does not match. The list also acts as fault detail and
 * can be read or written as XML through SerializerFactory.
 */
using System.ServiceModel;
using System.Xml.Serialization;

using System.Xml;
using System.Xml.Schema;

using System.Collections.Generic;

using EnterpriseFramework.Notification.Serializers;

namespace EnterpriseFramework.Notification
{
	/// <summary>
	/// SupportedDialect element
	/// </summary>
	[XmlRoot("SupportedDialect", Namespace = Namespaces.WSEventing)]
	public class SupportedDialect : ISerializableElement, IXmlSerializable
	{
		/// <summary>
		/// The list starts empty with the parameterless constructor, and it is the same list the
		/// caller passed when the list constructor is used.
		/// </summary>
		private List<string> _dialects;

		public List<string> Dialects
		{
			get { return _dialects; }
			set { _dialects = value; }
		}

		public SupportedDialect()
		{
			_dialects = new List<string>();
		}

		/// <summary>
		/// The list passed in is stored by reference, so later changes the caller makes to it also
		/// change the supported set.
		/// </summary>
		public SupportedDialect( List<string> dialects )
		{
			_dialects = dialects;
		}

		/// <summary>
		/// This calls this() first so that AddRange has a list to fill. For example, new
		/// SupportedDialect(FilterDialect.XPath) supports only XPath.
		/// </summary>
		public SupportedDialect( params string[] dialects ) : this()
		{
			Dialects.AddRange(dialects);
		}

		/// <summary>
		/// The result is true for an empty request or a match. On a failure it throws when throwex
		/// is set, and otherwise returns false.
		/// </summary>
		public bool IsSupported(string dialect, bool throwex)
		{
			// A null or empty dialect means no filter was asked for, so it is accepted even when
			// the list is empty.
			if ( dialect == null || dialect == "" ) return true;
			
			// An empty list means filtering is not supported at all, which gives a different fault
			// code from an unknown dialect.
			if( Dialects.Count == 0 ) 
			{
				if ( throwex )
					throw new FaultException<SupportedDialect>( this, "Filtering is not supported.", FaultCode.CreateSenderFaultCode("FilteringNotSupported", Namespaces.WSEventing) );
				return false;
			}
			// The match ignores case, so a dialect URI that differs from a supported one only in
			// case is still accepted.
			if( Contains( dialect ) ) return true;
			// The fault carries this object as its detail, so the client receives the list of
			// dialects that are accepted.
			if ( throwex ) 
				throw new FaultException<SupportedDialect>( this, "The requested filter dialect is not supported.", FaultCode.CreateSenderFaultCode("FilteringRequestedUnavailable", Namespaces.WSEventing));

			return false;
		}

		/// <summary>
		/// This is a linear scan over the list that stops at the first entry equal to the dialect
		/// when case is ignored.
		/// </summary>
		private bool Contains( string dialect )
		{
			foreach( string s in Dialects )
				if ( string.Compare(s, dialect, true) == 0 )
					return true;
			return false;
		}

		#region IXmlSerializable
		/// <summary>
		/// Returning null leaves schema generation to XmlSerializer.
		/// </summary>
		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Both the read and the write are delegated to the serializer that SerializerFactory maps
		/// to SupportedDialect.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			SerializerFactory.CreateReader( this ).Read( reader );
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			SerializerFactory.CreateWriter( this ).Write( writer );
		}

		#endregion
	}
}
