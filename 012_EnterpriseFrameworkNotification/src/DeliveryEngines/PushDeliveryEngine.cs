/*
 * Delivers a fired event without waiting. Deliver queues the send on the thread pool and returns
 * at once, and the worker sends the message one-way to the subscriber's NotifyTo address. Any
 * exception during the send is dropped, which matches ThrowException reporting false.
 */
using System;
using System.ServiceModel;
using System.Threading;
using EnterpriseFramework.Notification.Repository;

namespace EnterpriseFramework.Notification.DeliveryEngines
{
    internal class PushDeliveryEngine : IDeliveryEngine
    {
        private void doProcess(
            object obj)
        {
            FireDataTransferObject firestate = obj as FireDataTransferObject;

            EndpointAddress ea = firestate.Subscription.Delivery.NotifyTo;

            string scheme = ea.Uri.Scheme;

            try
            {
                // The client endpoint configuration is chosen by URI scheme, so an http NotifyTo
                // uses the one named "oneway/http". Disposing the factory closes the channel it
                // created.
                using (ChannelFactory<IUniversalOneWay> channelFactory =
                                    new ChannelFactory<IUniversalOneWay>("oneway/" + scheme, new EndpointAddress(ea.Uri)))
                {
                    IUniversalOneWay channel = channelFactory.CreateChannel();

                    // The event keeps the To of the notification manager it came to; Mono's channel sends
                    // it unchanged, so it is addressed to the subscriber here.
                    firestate.Message.Headers.To = ea.Uri;
                    MessageSender.AddReferenceParameters(firestate.Message, ea);
                    channel.Write(firestate.Message);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Deliver(FireDataTransferObject fire, SubscriptionRepositoryManager repository)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(doProcess), fire);
        }

        public bool ThrowException
        {
            get { return false; }
        }
    }
}   
