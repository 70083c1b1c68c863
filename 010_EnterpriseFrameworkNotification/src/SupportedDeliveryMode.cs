using System;
using System.ServiceModel;
using System.Xml.Serialization;

using System.Xml;
using System.Xml.Schema;

using System.Collections.Generic;

using EnterpriseFramework.Notification.Serializers;

namespace EnterpriseFramework.Notification
{

	/// <summary>
	/// Supported delivery mode by source
	/// </summary>
	[XmlRoot("SupportedDeliveryMode", Namespace = Namespaces.WSEventing)]
	public class SupportedDeliveryMode : ISerializableElement, IXmlSerializable
	{
		private List<string> _modes;

		#region Properties

		/// <summary>
		/// Channel modes
		/// </summary>
		public List<string> Modes
		{
			get { return _modes; }
			set { _modes = value; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// SupportedDeliveryMode Constructor
		/// </summary>
		public SupportedDeliveryMode()
		{
			_modes	= new List<string>();
		}


		/// <summary>
		/// SupportedDeliveryMode Constructor
		/// </summary>		
		/// <param name="modes">modes</param>
		public SupportedDeliveryMode(params string[] modes)
			:this()			
		{
			_modes.AddRange(modes);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Checks whether input mode string exists in the stored modes
		/// </summary>
		/// <param name="mode">supplied mode</param>
		/// <param name="throwex">Whether to throw exception when stored modes are null or mode supplied is not found</param>
		public bool IsSupported(string mode, bool throwex)
		{
			// A null or empty mode list accepts any mode, and a null mode is always accepted;
			// neither case raises a fault.
			if ( Modes == null || Modes.Count == 0 || mode == null ) return true;
			if ( Contains(mode) ) return true;
			
			// The fault detail is this object, so the requester receives the list of modes the
			// source does accept.
			if( throwex )
				throw new FaultException<SupportedDeliveryMode>( this, "The requested delivery mode is not supported.", FaultCode.CreateSenderFaultCode("DeliveryModeRequestedUnavailable", Namespaces.WSEventing) );
			return false;
		}

		private bool Contains( string mode )
		{
			foreach( string s in Modes )
			{
				// Case-insensitive, using the current culture, so a mode ending in "/push" matches
				// one ending in "/Push".
				if ( String.Compare(s, mode, true) == 0 )
					return true;
			}
			return false;
		}

		#endregion
		#region IXmlSerializable

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reading and writing go through the serializer SerializerFactory picks for this type.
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
