/*
 * Operations a subscription store offers: create, list and cancel by topic, delete one by
 * descriptor, look one up, and change its expiry. LocalInMemorySubscriptionRepository implements
 * them explicitly.
 */
using System.Collections.Generic;
using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Repository
{
    #region IRepositoryAccess
    public interface IRepositoryAccess
    {
        bool Create(ResourceDescriptor rd, Subscription resource, out string reason);
        IList<Subscription> Cancel(string topic);
        IList<Subscription> ListByTopic(string topic);
        Subscription Delete(ResourceDescriptor rd);
        ResourceDescriptor FindResourceDescriptor(ResourceDescriptor rd);
        bool Expire(ResourceDescriptor rd);
    }
    #endregion
}
