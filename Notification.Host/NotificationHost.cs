using System;
using EnterpriseFramework.Notification.Host;
using WcfUtils;

namespace Notification.Host
{
    /// <summary>
    /// Opens the subscription manager and the notification manager in this one process, since they
    /// share the in-memory subscription store, and keeps them open until a line is read.
    /// </summary>
    class NotificationHost : RendanixServiceBase
    {
        IServiceHost subscriptionManager = null;
        IServiceHost notificationManager = null;

        protected override void OnStop()
        {
            notificationManager.Dispose();
            subscriptionManager.Dispose();
        }

        public override void LoadServices()
        {
            try
            {
                subscriptionManager = ServiceHostFactory.CreateSubscriptionManager();
                notificationManager = ServiceHostFactory.CreateNotificationManager();

                subscriptionManager.Host.Open();
                notificationManager.Host.Open();
            }
            catch (Exception ex)
            {
                // Start-up failures are logged, then rethrown so the caller sees them.
                Common.LogHandler.Error(ex);
                throw;
            }
            Console.WriteLine("notification services have started at {0} and {1}", subscriptionManager.Address, notificationManager.Address);
            Console.ReadLine();
        }

        public override void Log(string message)
        {
            Common.LogHandler.Info(message);
        }
    }
}
