/*
 * Chooses a delivery engine for a subscription and passes deliveries on to it. Select maps the
 * subscription's delivery mode to an engine name and passes DefaultNamespace and that name to
 * TypeStrategyCreator. After CreateObjectHandler, it keeps the creator's Strategy as _engine.
 * Deliver and ThrowException use that engine directly, so Select must run first or both fail on a
 * null _engine.
 */
using System;
using EnterpriseFramework.StrategyFramework;
using EnterpriseFramework.Notification.Elements;
using EnterpriseFramework.Notification.Repository;
using System.ServiceModel;

namespace EnterpriseFramework.Notification.DeliveryEngines
{
    internal class DeliveryEngineContext
    {
        public const string DefaultNamespace = "EnterpriseFramework.Notification.DeliveryEngines";
        /// <summary>
        /// Set only by Select; each call replaces the engine chosen before.
        /// </summary>
        IDeliveryEngine _engine;

        internal bool ThrowException
        {
            get { return _engine.ThrowException; }
        }

        /// <summary>
        /// Builds the engine while holding the repository's writer lock, waiting up to ten seconds
        /// for it. Any failure inside the try reaches the caller as a FaultException with code
        /// DeliveryModeRequestedUnavailable and the original message in its detail: an empty mode
        /// name, a lock timeout or a type that can't be built.
        /// </summary>
        internal void Select(Subscription subscription, SubscriptionRepositoryManager repository)
        {
            try
            {
                repository.Context.AcquireWriterLock(TimeSpan.FromSeconds(10));

                Delivery delivery = subscription.Delivery;
                NotificationDeliveryMode mode = new NotificationDeliveryMode();
                string engine = mode.GetMode(delivery.DeliveryMode);
                if (String.IsNullOrEmpty(engine))
                    throw new Exception("DeliveryMode can not be null or empty");

                TypeStrategyCreator<IDeliveryEngine> fac =
                    new TypeStrategyCreator<IDeliveryEngine>(DefaultNamespace, engine);
                fac.CreateObjectHandler();
                _engine = fac.Strategy;
            }
            catch (Exception exp)
            {
                throw new FaultException(
                    new FaultReason("The requested delivery mode is not supported."),
                    new FaultCode("DeliveryModeRequestedUnavailable"),
                    "DeliveryengineCreation: " + exp.Message);
            }
            finally
            {
                repository.Context.ReleaseWriterLock();
            }
        }

        internal void Deliver(FireDataTransferObject firestate, SubscriptionRepositoryManager repository)
        {
            _engine.Deliver(firestate, repository);
        }
    }
}
