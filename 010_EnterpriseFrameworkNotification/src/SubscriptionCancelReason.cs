namespace EnterpriseFramework.Notification
{
	/// <summary>
	/// Contains status codes for subscription cancel reasons
	/// </summary>
	public sealed class SubscriptionCancelReason
	{
		/// <summary>
		/// Delivery failure.
		/// </summary>
		public const string DeliveryFailure					= Namespaces.WSEventing + "/DeliveryFailure";
		/// <summary>
		/// Cancel due to source shutdown.
		/// </summary>
		public const string SourceShuttingDown				= Namespaces.WSEventing + "/SourceShuttingDown";
		/// <summary>
		/// Cancel as configured by the source.
		/// </summary>
		public const string SourceCanceling					= Namespaces.WSEventing + "/SourceCanceling";
		/// <summary>
		/// Subscription expired since no renew requests received.
		/// </summary>
		public const string TimeoutExpiration				= Namespaces.WSEventing + "/Expiration";
	}
}
