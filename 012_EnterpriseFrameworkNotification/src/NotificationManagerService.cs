/*
 * Service entry point for firing and cancelling notifications. Its base constructor builds the
 * configured repository from the host's behavior. Each operation is forwarded to a
 * NotificationManagerOperationProcessor, which matches subscriptions by topic and sends through
 * MessageSender.
 */
namespace EnterpriseFramework.Notification
{
    using System;
    using System.ServiceModel;
    using EnterpriseFramework.Notification.Elements;
    using EnterpriseFramework.Notification.Repository;
    using EnterpriseFramework.Notification.StrategyFramework;
    using System.ServiceModel.Channels;
    using EnterpriseFramework.Log;

    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    internal class NotificationManagerService : ApplicableStrategy<SubscriptionRepositoryManager>,
        ///--------------------------------------------------------------------------------------      
        /// Colaboration between Notifier <--> NotificationManager
        /// -------------------------------------------------------------------------------------
            INotificationManager, INotificationCancelOperation, INotificationFireOperation
    {
        private INotificationManager _mng;

        public NotificationManagerService()
        {
            // This runs after the base constructor, so Strategy and Properties already come from
            // the host's configured behavior; if that behavior is absent, both are null here.
            _mng = new NotificationManagerOperationProcessor(Strategy, this.Properties);
        }
        

        #region ------ INotificationManager Implementation ------

        public void FireSubscription(Message message)
        {
            // The processor is held as INotificationManager, so each call casts it to the
            // operation interface that declares the method.
            try
            {
                ((INotificationFireOperation)_mng).FireSubscription(message);
            }
            catch (Exception ex)
            {
                string sbuffer = string.Format("FireSubscription Faild With Message : \n\r {0}", message.ToString());
                throw ex;
            }
        }

        public void CancelSubscription(Uri code, string topic, string reason, string cultureName)
        {
            ((INotificationCancelOperation)_mng).CancelSubscription(code, topic, reason, cultureName);
        }
        #endregion
    }
}
