/*
 * Hosts NotificationManagerService. The ServiceHost is built with the wrapper but not opened, so
 * callers open it through Host, and Dispose closes it.
 */
using System;
using System.ServiceModel;

namespace EnterpriseFramework.Notification.Host
{
    #region NotificationManagerServiceHost
    class NotificationManagerServiceHost : IServiceHost
    {
        private ServiceHost _host = new ServiceHost(typeof(NotificationManagerService));

        public ICommunicationObject Host
        {
            get { return _host; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            _host.Close();
        }

        #endregion
        #region IServiceHost Members

        public Uri Address
        {
            // Reads the first endpoint from the host description; with no endpoints, the indexer
            // throws.
            get { return _host.Description.Endpoints[0].Address.Uri; }
        }

        #endregion
    }
    #endregion
}
