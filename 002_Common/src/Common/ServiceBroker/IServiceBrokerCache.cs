/*
 * WCF contract that adds or removes a cache filter per contract name, given lists of set and reset
 * operation names.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Common.ServiceBroker
{
    [ServiceContract(Namespace = "http://services.example/samples/2008/01")]
    public interface IServiceBrokerCache : IDisposable
    {
        [OperationContract]
        void AddCacheFilter(string contractName, IList<string> setOperations, IList<string> resetOperaions);

        [OperationContract]
        void RemoveCacheFilter(string contractName);
    }
}
