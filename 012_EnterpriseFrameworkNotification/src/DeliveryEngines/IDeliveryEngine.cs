/*
 * Contract for delivery engines: Deliver sends one fired event, and ThrowException tells whether
 * send failures reach the caller.
 */
using EnterpriseFramework.Notification.Repository;

namespace EnterpriseFramework.Notification.DeliveryEngines
{
    public interface IDeliveryEngine
    {
        void Deliver(FireDataTransferObject fire, SubscriptionRepositoryManager repository);
        bool ThrowException { get; }
    }
}
