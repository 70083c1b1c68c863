using System.Configuration;
using System.Collections.Specialized;

namespace EnterpriseFramework.Notification
{
	/// < summary>
	/// Contains delivery modes defines for notifications.
	/// </summary>
	public sealed class NotificationDeliveryMode
	{
		/// <summary>
		/// Reads the deliveryModes section when the instance is created; the section must exist as
		/// a NameValueCollection or AvailableModes and GetMode throw.
		/// </summary>
		private DeliveryReader _reader = new DeliveryReader ();
		
		/// < summary>
		/// Delivery mode prefix.
		/// </summary>
		public const string DeliveryModeAddressPrefix	= Namespaces.WSEventing + "/DeliveryModes";
		/// < summary>
		/// Push delivery mode.
		/// </summary>
		public const string PushDeliveryMode			= DeliveryModeAddressPrefix + "/Push";
		/// < summary>
		/// Push with acknowledge delivery mode.
		/// </summary>
		public const string PushWithAckDeliveryMode		= DeliveryModeAddressPrefix + "/PushWithAck";
		/// < summary>
		/// Pull delivery mode.
		/// </summary>
		public const string PullDeliveryMode			= DeliveryModeAddressPrefix + "/Pull";
		/// < summary>
		/// Bactched delivery mode.
		/// </summary>
		public const string BatchedDeliveryMode			= DeliveryModeAddressPrefix + "/Batch";
		/// < summary>
		/// Wrapped delivery mode.
		/// </summary>
		public const string WrappedDeliveryMode			= DeliveryModeAddressPrefix + "/Wrap";
		/// < summary>
		/// Trap delivery mode.
		/// </summary>
		public const string TrapDeliveryMode			= DeliveryModeAddressPrefix + "/Trap";

		/// <summary>
		/// Available delivery modes
		/// </summary>
		public string[] AvailableModes
		{
			get{ return _reader.Deliveries; }
		}

		/// <summary>
		/// Returns delivery mode URI by its name
		/// </summary>
		/// < param name="name">Notification delivery mode name.</param>
		public string GetMode(string name)
		{
			return _reader.Read(name);
		}

		private class DeliveryReader
		{
			private const string DeliverySection = "deliveryModes";
			private NameValueCollection _col;

			public DeliveryReader()
			{
				_col = ConfigurationManager.GetSection(DeliverySection) as NameValueCollection;
			}

			public string[] Deliveries
			{
				get{ return _col.AllKeys; }
			}

			internal string Read(string name)
			{
				// Returns null for a name that is not configured.
				return _col[name];
			}

		}
	}

}
