/*
 * Delivers a fired event on the caller's thread over a request-reply contract, so Write returns
 * only once the subscriber replies. Failures go back to the caller, and ThrowException reports
 * true so callers expect them.
 */
using System;
using System.ServiceModel;
using EnterpriseFramework.Notification.Repository;

namespace EnterpriseFramework.Notification.DeliveryEngines
{
    internal class PushWithAckDeliveryEngine : IDeliveryEngine
    {
        public void Deliver(FireDataTransferObject fire, EnterpriseFramework.Notification.Repository.SubscriptionRepositoryManager repository)
        {
            EndpointAddress ea = fire.Subscription.Delivery.NotifyTo;

            string scheme = ea.Uri.Scheme;

            try
            {
                // The endpoint configuration is "flow/" plus the URI scheme, for example
                // "flow/https" for an https NotifyTo.
                using (ChannelFactory<IUniversalRequestReply> channelFactory =
                                    new ChannelFactory<IUniversalRequestReply>("flow/" + scheme, new EndpointAddress(ea.Uri)))
                {
                    IUniversalRequestReply channel = channelFactory.CreateChannel();

                    // The event keeps the To of the notification manager it came to; Mono's channel sends
                    // it unchanged, so it is addressed to the subscriber here.
                    fire.Message.Headers.To = ea.Uri;
                    MessageSender.AddReferenceParameters(fire.Message, ea);
                    channel.Write(fire.Message);
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace intact.
                throw;
            }
        }

        private void cf_Faulted(object sender, EventArgs e)
        {
        }

        public bool ThrowException
        {
            get { return true; }
        }
    }
}
