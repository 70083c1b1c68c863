/*
 * Hosts SubscriptionManagerService. The ServiceHost is created with the wrapper but not opened;
 * callers open it through Host, and Dispose closes it.
 */
using System;
using System.ServiceModel;
using EnterpriseFramework.Notification.Repository;

namespace EnterpriseFramework.Notification.Host
{
    #region SubscriptionManagerServiceHost
    class SubscriptionManagerServiceHost : IServiceHost
    {
        private ServiceHost _host = new ServiceHost(typeof(SubscriptionManagerService));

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
            // Only endpoint index 0 is reported, so with several endpoints the rest are ignored,
            // and with none the indexer throws.
            get { return _host.Description.Endpoints[0].Address.Uri; }
        }

        #endregion
    }
    #endregion
}
