/*
 * Caches service lists in the shared Cache.Instance, with one entry per service, operation name
 * and office; callers name the operation as a string. Every read goes through LoadData, which
 * fetches when the key is missing or a refresh is asked for and passes the last checksum. Whenever
 * it runs without throwing, LoadData stores an entry, so the later lookups find one. Service
 * errors are not caught here and reach the caller. ClearCache drops an entry so the next read
 * loads again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.DTO;
using EnterpriseFramework.Security;
using WcfUtils;

namespace EnterpriseFramework.Client.ServiceProvider
{
    public class ProxyList
    {
        private ProxyList()
        {
        }
        public static readonly ProxyList Instance = new ProxyList();

        /// <summary>
        /// An empty name makes LoadData call the contract's own GetListWithCRC through
        /// CallWithProxyCache.
        /// </summary>
        public List<ReturnType> RefreshList<Service, ReturnType>() where Service : ICacheService
        {
            return RefreshList<Service, ReturnType>("");
        }
        public List<ReturnType> RefreshList<Service, ReturnType>(string methodName) where Service : ICacheService
        {
            return InnerGetList<Service, ReturnType>(methodName, true);
        }
        /// <summary>
        /// The next read for this key loads again; off the server, that load starts from the key's
        /// saved file.
        /// </summary>
        public void ClearCache<Service>(string methodName) where Service : ICacheService
        {
            var path = GetServiceFullName<Service>(methodName);
            RemoveProxyList(path);

        }

        private string GetServiceFullName<Service>(string methodName, long? officeRef = null)
        {
            return GetServiceFullName(typeof(Service), methodName, officeRef);
        }

        /// <summary>
        /// Prefers the server token's office over the login's, and gives 0 when there is neither. A
        /// login or token without an office throws instead.
        /// </summary>
        public long CurrentOfficeId
        {
            get
            {
                long result = 0;
                if (ServerContext.IsServerValid)
                {
                    result = ServerContext.Current.Token.CurrentOffice.OfficeRef.Value;
                }
                else if (LoginCredential.CurrentLogin != null)

                    result = LoginCredential.CurrentLogin.CurrentOffice.OfficeRef.Value;
                return result;
            }
        }

        /// <summary>
        /// Uses the same key layout as NewProxyList, for example Ns.IBankService_GetAll_12, so both
        /// classes read and write the same Cache entries.
        /// </summary>
        private string GetServiceFullName(Type serviceType, string methodName, long? officeRef = null)
        {
            string officeId = "";
            if (officeRef.HasValue)
            {
                officeId = officeRef.Value.ToString();
            }
            else
            {
                officeId = CurrentOfficeId.ToString();
            }
            #region MapPath
            if (!string.IsNullOrEmpty(methodName))
                methodName = "_" + methodName;
            var serviceAssemblyKey = serviceType.AssemblyQualifiedName.Split(',').First();
            var path = serviceAssemblyKey + methodName + "_" + officeId;
            #endregion

            return path;
        }

        public List<ReturnType> GetList<Service, ReturnType>(string methodName) where Service : ICacheService
        {
            return InnerGetList<Service, ReturnType>(methodName, false);
        }
        #region Cache Access
        private ProxyListResult GetProxyList(string key)
        {
            return Cache.Instance.GetItem(key) as ProxyListResult;

        }
        /// <summary>
        /// A missing key is ignored.
        /// </summary>
        private void RemoveProxyList(string key)
        {
            if (Cache.Instance.ContainsKey(key))
                Cache.Instance.RemoveItem(key);
        }
        #endregion
        /// <summary>
        /// Gets the last call status.
        /// </summary>
        /// <typeparam name="Service">The type of the service.</typeparam>
        /// <param name="methodName">The method name.</param>
        /// <returns></returns>
        public bool DoRefreshedData<Service>(string methodName) where Service : ICacheService
        {
            // Unless the load throws, it leaves an entry under this key, so Refreshed is read
            // without a null check.
            var path = GetServiceFullName<Service>(methodName);
            LoadData<Service>(methodName, true);
            bool result = GetProxyList(path).Refreshed;

            return result;
        }
        /// <summary>
        /// Gets the last call status.
        /// </summary>
        /// <typeparam name="Service">The type of the service.</typeparam>
        /// <param name="methodName">The method name.</param>
        /// <returns></returns>
        public bool IsRefreshedData<Service>(string methodName) where Service : ICacheService
        {
            // Loads only when nothing is cached, so an existing entry reports the flag from its
            // last load.
            LoadData<Service>(methodName, false);

            var path = GetServiceFullName<Service>(methodName);

            bool result = GetProxyList(path).Refreshed;

            return result;
        }

        /// <summary>
        /// The container must be non-null. An entry stored without data makes
        /// GetResultFromContainer throw when it calls GetType.
        /// </summary>
        private List<ReturnType> InnerGetList<Service, ReturnType>(string methodName, bool refresh) where Service : ICacheService
        {
            DTOContainer container = GetContainer<Service, DTOContainer>(methodName, refresh);
            return GetResultFromContainer<ReturnType>(container);
        }
        public ContainerType GetContainer<Service, ContainerType>(string methodName, bool refresh) where Service : ICacheService where ContainerType : DTOContainer
        {
            LoadData<Service>(methodName, refresh);

            var path = GetServiceFullName<Service>(methodName);

            // Throws InvalidCastException when the stored container is not a ContainerType; a null
            // container passes through as null.
            ContainerType result = (ContainerType)GetProxyList(path).Container;

            return result;
        }


        private void LoadData<Service>(string methodName, bool refresh) where Service : ICacheService
        {
            var path = GetServiceFullName<Service>(methodName);
            if (!(Cache.Instance.ContainsKey(path)) | refresh)
            {
                DTOContainer container = null;
                DTOContainer container2 = null;
                string crc = string.Empty;
                // On refresh, the current entry's container and checksum are used as the fallback
                // base; the entry stays readable until the new one replaces it.
                if (Cache.Instance.ContainsKey(path) & refresh)
                {
                    var oldInfo = GetProxyList(path);

                    container = oldInfo.Container;
                    crc = oldInfo.CRC;
                }
                else if (!ServerContext.IsServerValid)
                {
                    // Off the server, the file saved under this key by an earlier load supplies
                    // the base container and checksum.
                    container = (DTOContainer)SerializeHelper.DeSerialize<DTOContainer>(path, out crc);
                }

                var helperType = ProxyListConfiguration.GetHelperType(typeof(Service));
                if (helperType != null)
                {
                    container2 = (Activator.CreateInstance(helperType) as ICacheService)
                        .GetListWithCRC("", crc, new ServiceContext());
                }
                else
                {
                    // A named operation is found by reflection on the contract and called with the
                    // checksum and a ServiceContext.
                    if (!string.IsNullOrEmpty(methodName))
                        container2 = ServiceProvider.CacheAnonymousCallWithResult<Service, DTOContainer>(methodName, crc);
                    else
                        container2 = ServiceProvider.CallWithProxyCache<Service, DTOContainer>("", crc);
                }
                // A null reply stores the base container, which may be null, as not refreshed, so
                // the key exists even when no data was ever received.
                if (container2 == null)
                {
                    var serverData = new ProxyListResult(container, false, crc, CurrentOfficeId);
                    Cache.Instance.AddItem(path, serverData);
                }
                else if (container2 != null)
                {
                    // The checksum for the next load comes from SerializeHelper.MemorySerializer;
                    // only off the server is the container also saved to the key's file.
                    var newCRC = SerializeHelper.MemorySerializer(container2);
                    var clientData = new ProxyListResult(container2, true, newCRC, CurrentOfficeId);
                    if (!ServerContext.IsServerValid)
                    {
                        SerializeHelper.Serialize(path, container2);
                    }

                    Cache.Instance.AddItem(path, clientData);
                }
            }
        }

        public List<ReturnType> GetList<Service,ReturnType>()where Service:ICacheService
        {
            return GetList<Service, ReturnType>("");
        }
        /// <summary>
        /// Finds the first generic property whose first type argument is ReturnType, and reads it
        /// as a List&lt;ReturnType&gt;.
        /// </summary>
        private List<ReturnType> GetResultFromContainer<ReturnType>(DTOContainer clientContainer)
        {
            var genericProperties = clientContainer.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType).ToList();
            var propertyInfo = genericProperties.First(p => p.PropertyType.GetGenericArguments().First() == typeof(ReturnType));
            return propertyInfo.GetValue(clientContainer, null) as List<ReturnType>;
        }

        /// <summary>
        /// Switches the login's current office to officeRef for the read and restores it in
        /// finally, also when the read fails. It needs a current login. The key follows the switch
        /// only when ServerContext.IsServerValid is false, because CurrentOfficeId reads the server
        /// token first.
        /// </summary>
        public List<ReturnType> GetLoadedListForSpecificOffice<Service, ReturnType>(string methodName, long officeRef, bool refresh = false) where Service : ICacheService
        {
            var currentOffice = LoginCredential.CurrentLogin.CurrentOffice.OfficeRef.Value;
            try
            {
                LoginCredential.CurrentLogin.SetCurrentOfficeByGnrOffice(officeRef);
                var result = InnerGetList<Service, ReturnType>(methodName, refresh);
                return result;
            }
            finally
            {
                LoginCredential.CurrentLogin.SetCurrentOfficeByGnrOffice(currentOffice);
            }
        }
    }
}
