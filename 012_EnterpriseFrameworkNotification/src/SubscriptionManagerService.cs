namespace EnterpriseFramework.Notification
{
    using System;
    using System.ServiceModel;
    using EnterpriseFramework.Notification.Elements;
    using EnterpriseFramework.Notification.Repository;
    using EnterpriseFramework.Notification.StrategyFramework;
    using System.ServiceModel.Channels;

    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    internal class SubscriptionManagerService : ApplicableStrategy<SubscriptionRepositoryManager>,
        ///--------------------------------------------------------------------------------------      
        /// Colaboration between Subscriber <--> SubscriptionManager
        /// -------------------------------------------------------------------------------------
            ISubscriptionManager
    {
        private ISubscriptionManager _mng;

        public SubscriptionManagerService()
        {
            _mng = new SubscriptionManagerOperationProcessor(Strategy, this.Properties);
        }

        #region ------ ISubscriptionManager ------
        /// <summary>
        /// Process a Subscribe Operation
        /// </summary>
        public SubscribeResponse Subscribe(SubscribeRequest request)
        {
            return _mng.Subscribe(request);
        }

        /// <summary>
        /// Process a GetStatus Operation
        /// </summary>
        public StatusResponse GetStatus(StatusRequest request)
        {
            return _mng.GetStatus(request);
        }

        /// <summary>
        /// Process Renew Operation
        /// </summary>
        public RenewResponse Renew(RenewRequest request)
        {
            return _mng.Renew(request);
        }

        /// <summary>
        /// Process Unsubscribe Operation
        /// </summary>
        public UnsubscribeResponse Unsubscribe(UnsubscribeRequest request)
        {
            return _mng.Unsubscribe(request);
        }
        #endregion
    }
}
