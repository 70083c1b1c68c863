/*
 * Creates the two service host wrappers. Each call builds a new host that is not yet opened, so
 * the caller owns opening and disposing it.
 */
using System.ServiceModel;

namespace EnterpriseFramework.Notification.Host
{
    #region ServiceHostFactory
    public static class ServiceHostFactory
    {
        public static IServiceHost CreateSubscriptionManager()
        {
            return new SubscriptionManagerServiceHost();
        }

        public static IServiceHost CreateNotificationManager()
        {
            return new NotificationManagerServiceHost();
        }
    }
    #endregion
}
