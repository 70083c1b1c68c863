/*
 * Holds subscription watchers keyed by UniqueId and listed by topic. The repository treats a null
 * from Remove or Find as "no such subscription".
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace EnterpriseFramework.Notification.Repository
{
    #region IWatcherCollection
    public interface IWatcherCollection
    {
        void Add(ResourceDescriptorWatcher resource);
        int Count { get; }
        IList<ResourceDescriptorWatcher> List(string topic);
        ResourceDescriptorWatcher Remove(UniqueId id);
        ResourceDescriptorWatcher Find(UniqueId uniqueId);
    }
    #endregion
}
