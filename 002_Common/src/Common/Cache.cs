using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;

namespace Common
{
    /// <summary>
    /// Process-wide store of cached items by name: the client's service lists (ProxyList,
    /// NewProxyList) and the pick lists, each a Dictionary&lt;long, IEntityKey&gt; by Key
    /// (PickListCache).
    /// </summary>
    public class Cache
    {
        private static readonly Cache _instance = new Cache();

        private readonly ConcurrentDictionary<string, object> _items = new ConcurrentDictionary<string, object>();

        private Cache()
        {
        }

        public static Cache Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns null when nothing is cached under the name.
        /// </summary>
        public object GetItem(string cacheName)
        {
            object item;
            _items.TryGetValue(cacheName, out item);
            return item;
        }

        /// <summary>
        /// One record of a pick list; null when the list or the key is not cached.
        /// </summary>
        public IEntityKey GetItem(string cacheName, long key)
        {
            var list = GetItem(cacheName) as Dictionary<long, IEntityKey>;
            if (list == null)
                return null;
            IEntityKey item;
            lock (list)
                list.TryGetValue(key, out item);
            return item;
        }

        public bool ContainsKey(string cacheName)
        {
            return _items.ContainsKey(cacheName);
        }

        /// <summary>
        /// Replaces an item already cached under the name.
        /// </summary>
        public void AddItem(string cacheName, object item)
        {
            _items[cacheName] = item;
        }

        public void RemoveItem(string cacheName)
        {
            object item;
            _items.TryRemove(cacheName, out item);
        }

        /// <summary>
        /// Carries saved records into the pick lists of their types for the current office. Lists
        /// not loaded yet are left alone: they load whole on first use.
        /// </summary>
        public void UpdateCache(IEnumerable<IEntityKey> addedItems, IEnumerable<IEntityKey> modifiedItems, IEnumerable<IEntityKey> removedItems)
        {
            var none = Enumerable.Empty<IEntityKey>();
            foreach (var item in (addedItems ?? none).Concat(modifiedItems ?? none))
            {
                var list = GetItem(CacheHelper.GetCacheName(item.GetType(), null)) as Dictionary<long, IEntityKey>;
                if (list != null)
                    lock (list)
                        list[item.Key] = item;
            }
            foreach (var item in removedItems ?? none)
            {
                var list = GetItem(CacheHelper.GetCacheName(item.GetType(), null)) as Dictionary<long, IEntityKey>;
                if (list != null)
                    lock (list)
                        list.Remove(item.Key);
            }
        }
    }
}
