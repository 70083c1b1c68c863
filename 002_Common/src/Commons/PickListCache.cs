/*
 * Keeps per-type pick lists of IEntityKey entities in the shared Cache singleton, each stored as a
 * dictionary keyed by the entity's long Key under a name from CacheHelper.GetCacheName. The
 * SetCashData overloads fill a list, removing duplicates with this class's own key comparer.
 * GetData, GetItem, GetItems and IsServiceLoaded read a list back by type, building the name with
 * a null office reference, while writes pass an office reference. UpdateCache hands change sets
 * straight to Cache.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Commons;
using Common;
using System.Data.Objects;
using System.Data;
using EnterpriseFramework.Security;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;

namespace Commons
{
    /// <summary>
    /// Serves as its own IEqualityComparer, so Distinct compares entities by Key alone.
    /// </summary>
    public class PickListCache : IEqualityComparer<IEntityKey>
    {
        /// <summary>
        /// Get instance
        /// </summary>
        public static PickListCache Instance = new PickListCache();
        Cache cacheManager = Cache.Instance;

        private PickListCache()
        {
        }

        /// <summary>
        /// Get Data
        /// </summary>
        public IEnumerable<IEntityKey> GetData(Type cacheDataType, Criteria cr)
        {
            if (cacheDataType == null)
                throw new ArgumentNullException("cacheDataType");

            string cacheName = CacheHelper.GetCacheName(cacheDataType, null);
            object cacheRef = cacheManager.GetItem(cacheName);
            // A type that was never loaded yields null, not an empty sequence.
            if (cacheRef == null) return null;

            // The stored object is the dictionary built by innerSetCacheData, and only its values
            // are passed on to Filter.
            IEnumerable<IEntityKey> resData = (cacheRef as Dictionary<long, IEntityKey>).Values.AsEnumerable<IEntityKey>();
            return Filter(resData, cr);
        }
        public IEnumerable<IEntityKey> Filter(IEnumerable<IEntityKey> orginalList, Criteria searchValue)
        {
            // With no criteria or an empty where clause the input comes back unchanged; otherwise
            // FilterObject applies the clause and the matches are copied into a new array.
            if (searchValue == null || searchValue.GetWhereColuse() == string.Empty) return orginalList;
            List<IEntityKey> result = new List<IEntityKey>();
            FilterObject filterObject = new FilterObject(orginalList, searchValue.GetWhereColuse());
            foreach (IEntityKey item in filterObject.FilterItems)
            {
                result.Add(item);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Get Item
        /// </summary>
        public IEntityKey GetItem(object key, Type cacheDataType)
        {
            if (cacheDataType == null)
                throw new ArgumentNullException("cacheDataType");

            string cacheName = CacheHelper.GetCacheName(cacheDataType, null);
            // Null, DBNull.Value or a key equal to int 0 returns null without reading the cache.
            if (key == null || key.Equals(0) || key == DBNull.Value)
                return null;
            // Convert.ToInt64 lets 42 or "42" both look up entry 42.
            IEntityKey result = cacheManager.GetItem(cacheName, Convert.ToInt64(key));
            return result;

        }

        /// <summary>
        /// Get Items
        /// </summary>
        public IEnumerable<IEntityKey> GetItems(IList<object> keys, Type cacheDataType)
        {
            if
                (cacheDataType == null)
                throw new ArgumentNullException("cacheDataType");

            string cacheName = CacheHelper.GetCacheName(cacheDataType, null);
            // A null or empty key list gives null rather than an empty list.
            if (keys == null || keys.Count == 0)
                return null;
            List<IEntityKey> result = new List<IEntityKey>();
            foreach (object key in keys)
            {
                IEntityKey item = cacheManager.GetItem(cacheName, Convert.ToInt64(key)); ;
                // Keys with no cached entity are skipped, so three keys with one miss give two
                // items.
                if (item != null)
                    result.Add(item);
            }
            return result;
        }
        /// <summary>
        /// Is Cash Name Exsist
        /// </summary>
        public bool IsServiceLoaded(Type cacheDataType)
        {
            if (cacheDataType == null)
                throw new ArgumentNullException("cacheDataType");
            string cacheName = CacheHelper.GetCacheName(cacheDataType, null);
            return cacheManager.ContainsKey(cacheName);
        }

        /// <summary>
        /// Set Cache Data 
        /// </summary>
        public void SetCashData<EntityType>(IEnumerable<EntityType> ds) where EntityType : IEntityKey
        {
            // The office defaults to the current login's office; OfficeRef.Value throws if it has
            // no value.
            SetCashData<EntityType>(ds, LoginCredential.CurrentLogin.CurrentOffice.OfficeRef.Value);
        }
        public void SetCashData<EntityType>(IEnumerable<EntityType> ds, long officeRef) where EntityType : IEntityKey
        {
            innerSetCacheData<EntityType>(ds, officeRef);
        }
        public void SetCashData<EntityType>(IEnumerable<EntityType> ds, Type cacheDataType) where EntityType : IEntityKey
        {
            innerSetCacheData<EntityType>(ds, LoginCredential.CurrentLogin.CurrentOffice.OfficeRef.Value, cacheDataType);
        }
        /// <summary>
        /// Set Data
        /// </summary>
        private void innerSetCacheData<EntityType>(IEnumerable<EntityType> ds, long officeRef, Type cacheType = null) where EntityType : IEntityKey
        {
            // Distinct keeps the first entity for each Key, so ToDictionary meets no duplicate
            // key: keys 5, 7, 5 give two entries holding the first 5.
            Dictionary<long, IEntityKey> distinctList = ds.Cast<IEntityKey>().Distinct<IEntityKey>(this).ToDictionary(f => f.Key);
            // Without an explicit type, the first item's runtime type names the cache; an empty
            // sequence falls back to EntityType.
            if (cacheType == null)
            {
                cacheType = typeof(EntityType);
                if (ds.Any())
                {
                    cacheType = ds.First().GetType();
                }
            }
            string cacheName = CacheHelper.GetCacheName(cacheType, officeRef);
            cacheManager.AddItem(cacheName, distinctList);
        }

        /// <summary>
        /// Update Cache
        /// </summary>
        public void UpdateCache(IEnumerable<IEntityKey> addedItems, IEnumerable<IEntityKey> modifiedItems, IEnumerable<IEntityKey> removedItems)
        {
            cacheManager.UpdateCache(addedItems, modifiedItems, removedItems);
        }

        #region IEqualityComparer<IEntityKey> Members

        /// <summary>
        /// Entities match when they are the same reference or have equal Key values; null matches
        /// only null.
        /// </summary>
        public bool Equals(IEntityKey x, IEntityKey y)
        {
            if (object.ReferenceEquals(x, y)) return true;
            if ((x == null) || (y == null)) return false;

            return object.Equals(x.Key, y.Key);
        }

        /// <summary>
        /// Hashes Key alone, in step with Equals.
        /// </summary>
        public int GetHashCode(IEntityKey obj)
        {
            return obj.Key.GetHashCode();
        }

        #endregion

    }
}
