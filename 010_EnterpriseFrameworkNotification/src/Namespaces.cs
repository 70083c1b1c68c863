namespace EnterpriseFramework.Notification
{
	/// <summary>
	/// Namespaces of the specifications the notification elements follow.
	/// </summary>
	public sealed class Namespaces
	{
		/// <summary>
		/// WS-Eventing, August 2004.
		/// </summary>
		public const string WSEventing = "http://schemas.xmlsoap.org/ws/2004/08/eventing";
	}
}
