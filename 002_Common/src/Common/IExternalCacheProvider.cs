/*
 * Cache lookup contract that returns IEntityKey items for a service name and start id: filtered by
 * a Criteria, by one key, by a key list, or by a Criteria plus an extra predicate.
 */
using System;
using System.Collections.Generic;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;

namespace Common
{
    public interface IExternalCacheProvider
    {
        IList<IEntityKey> GetData(string serviceName, object startId, Criteria cr);
        IEntityKey GetItem(object startId, object key, string serviceName);
        IList<IEntityKey> GetItem(object startId, IList<object> keys, string serviceName);
        IList<IEntityKey> GetDataExternalCondition(string serviceName, object startId, Criteria cr, Func<IEntityKey, bool> externalCondition);
    }
}
