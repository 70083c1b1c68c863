/*
 * A process-wide registry, kept in a static list, of per-contract settings that the proxy list
 * classes read before loading. Each entry holds an optional helper type to call instead of the
 * remote service, and whether a failed call may fall back to earlier data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EnterpriseFramework.Client.ServiceProvider
{
    public class ProxyListConfiguration
    {
        private static List<CacheServiceAddress> configData = new List<CacheServiceAddress>();

        /// <summary>
        /// Only the first registration for a contract counts; later calls for it are ignored.
        /// </summary>
        public static void AddConfig(Type contractType, Type helperType, bool loadClientIfServiceFaild=false)
        {
            if (!(configData.Any(f => f.ContractType == contractType)))
            {
                configData.Add(new CacheServiceAddress(contractType, helperType, loadClientIfServiceFaild));
            }
        }

        /// <summary>
        /// A null HelperType means the remote service is called. A contract that was never
        /// registered throws NullReferenceException.
        /// </summary>
        public static Type GetHelperType(Type contractType)
        {
            var item = configData.FirstOrDefault(f => f.ContractType == contractType);
            return item.HelperType;
        }
        public static bool LoadClientIfServiceFaild(Type contractType)
        {
            var item = configData.FirstOrDefault(f => f.ContractType == contractType);
            return item.LoadClientIfServiceFaild;
        }
    }

    public class CacheServiceAddress
    {
        public Type ContractType { get; set; }
        public Type HelperType { get; set; }
        public bool LoadClientIfServiceFaild { get; set; }
        public CacheServiceAddress(Type contractType,Type helperType, bool loadClientIfServiceFaild)
        {
            ContractType = contractType;
            HelperType = helperType;
            LoadClientIfServiceFaild = loadClientIfServiceFaild;
        }
    }
}
