/*
 * Caches service lists in the shared Cache.Instance, with one entry per service, method and
 * office; callers name the loading method by passing a delegate. Each read goes through LoadData,
 * which fetches only when the key is missing or a refresh is asked for. LoadData sends the last
 * known checksum and stores a ProxyListResult, which the read then takes back out by the same key.
 * ProxyListConfiguration decides, per service, whether a helper type replaces the remote call and
 * whether a failed call may fall back to older data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Common;
using Common.DTO;
using EnterpriseFramework.Security;
using WcfUtils;
namespace EnterpriseFramework.Client.ServiceProvider
{
    public class NewProxyList
    {
        private NewProxyList()
        {
        }
        public static readonly NewProxyList Instance = new NewProxyList();

        private string GetServiceFullName<Service>(string methodName, long? officeRef = null)
        {
            return GetServiceFullName(typeof(Service), methodName, officeRef);
        }

        /// <summary>
        /// Uses the server token's office when a server context is valid, and otherwise the
        /// logged-in user's office. Any exception, such as a login without an office, is swallowed
        /// and gives 0, so keys then end in _0.
        /// </summary>
        public long CurrentOfficeId
        {
            get
            {
                long result = 0;
                try
                {
                    if (ServerContext.IsServerValid)
                    {
                        result = ServerContext.Current.Token.CurrentOffice.OfficeRef.Value;
                    }
                    else if (LoginCredential.CurrentLogin != null)

                        result = LoginCredential.CurrentLogin.CurrentOffice.OfficeRef.Value;

                }
                catch { }
                return result;
            }
        }

        /// <summary>
        /// The key is the text of AssemblyQualifiedName before its first comma, then _method when a
        /// name is given, then _office. Example: Ns.IBankService, GetAll and office 12 give
        /// Ns.IBankService_GetAll_12; an empty name gives Ns.IBankService_12.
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

        #region Cache Access
        /// <summary>
        /// Gives null when the key is absent or holds an object of another type.
        /// </summary>
        private ProxyListResult GetProxyList(string key)
        {
            return Cache.Instance.GetItem(key) as ProxyListResult;

        }
        #endregion
        /// <summary>
        /// RefreshList and RefreshContainer always fetch again; GetList and GetContainer fetch only
        /// when nothing is cached under the key. The delegate's Method.Name is part of the key, so
        /// the same method must be passed to reuse an entry.
        /// </summary>
        public List<ReturnType> RefreshList<Service, ReturnType>(Func<string, string, DTOContainer> method) where Service : ICacheService
        {
            return InnerGetList<Service, ReturnType>(method, true);
        }
        public List<ReturnType> GetList<Service, ReturnType>(Func<string, string, DTOContainer> method) where Service : ICacheService
        {
            return InnerGetList<Service, ReturnType>(method, false);
        }
        public ContainerType RefreshContainer<Service, ContainerType>(Func<string, string, DTOContainer> method) where Service : ICacheService where ContainerType : DTOContainer
        {
            DTOContainer container = GetContainer<Service>(method, true);
            return (ContainerType)container;
        }
        public ContainerType GetContainer<Service, ContainerType>(Func<string, string, DTOContainer> method) where Service : ICacheService where ContainerType : DTOContainer
        {
            DTOContainer container = GetContainer<Service>(method, false);
            return (ContainerType)container;
        }
        /// <summary>
        /// Gets the last call status.
        /// </summary>
        /// <typeparam name="Service">The type of the service.</typeparam>
        /// <param name="method">The method.</param>
        /// <returns></returns>
        public bool DoRefreshedData<Service>(Func<string, string, DTOContainer> method) where Service : ICacheService
        {
            // Always fetches again, then reports whether the stored entry came from this fetch
            // (true) or is an older container kept because the fetch gave nothing (false). Also
            // gives false when no entry exists.
            var path = GetServiceFullName<Service>(method.Method.Name);
            LoadData<Service>(method, true);
            bool result = false;
            if (Cache.Instance.ContainsKey(path))
            {
                result = GetProxyList(path).Refreshed;
            }
            return result;
        }
        /// <summary>
        /// Gets the last call status.
        /// </summary>
        /// <typeparam name="Service">The type of the service.</typeparam>
        /// <param name="method">The method.</param>
        /// <returns></returns>
        public bool IsRefreshedData<Service>(Func<string, string, DTOContainer> method) where Service : ICacheService
        {
            // Fetches only when no entry exists, so for an existing entry this reports the flag
            // left by the last load.
            LoadData<Service>(method, false);

            var path = GetServiceFullName<Service>(method.Method.Name);

            bool result = false;
            if (Cache.Instance.ContainsKey(path))
                result = GetProxyList(path).Refreshed;
            return result;
        }

        /// <summary>
        /// Gives null when no entry could be stored; otherwise it picks the ReturnType list out of
        /// the container.
        /// </summary>
        private List<ReturnType> InnerGetList<Service, ReturnType>(Func<string, string, DTOContainer> method, bool refresh) where Service : ICacheService
        {
            DTOContainer container = GetContainer<Service>(method, refresh);
            if (container != null)
                return GetResultFromContainer<ReturnType>(container);
            else
                return null;
        }
        private DTOContainer GetContainer<Service>(Func<string, string, DTOContainer> method, bool refresh) where Service : ICacheService
        {
            LoadData<Service>(method, refresh);

            var path = GetServiceFullName<Service>(method.Method.Name);

            DTOContainer result = null;
            if (Cache.Instance.ContainsKey(path))
            {
                result = GetProxyList(path).Container;
            }
            return result;
        }

        private void LoadData<Service>(Func<string, string, DTOContainer> method, bool refresh) where Service : ICacheService
        {
            var methodName = method.Method.Name;

            var path = GetServiceFullName<Service>(methodName);
            if (!(Cache.Instance.ContainsKey(path)) | refresh)
            {
                DTOContainer container = null;
                DTOContainer container2 = null;
                string crc = string.Empty;
                // On refresh, the old entry stays readable until the new one replaces it, also
                // when the call throws and fallback is off.
                if (Cache.Instance.ContainsKey(path) & refresh)
                {
                    var oldInfo = GetProxyList(path);

                    container = oldInfo.Container;
                    crc = oldInfo.CRC;
                }
                else if (!ServerContext.IsServerValid)
                {
                    // Off the server, the file saved under this key by an earlier load supplies
                    // the base container and its checksum.
                    container = (DTOContainer)SerializeHelper.DeSerialize<DTOContainer>(path, out crc);
                }

                // Both lookups need an AddConfig entry for Service; without one, reading the
                // entry's property throws NullReferenceException.
                var helperType = ProxyListConfiguration.GetHelperType(typeof(Service));
                var loadClientIfServiceFaild = ProxyListConfiguration.LoadClientIfServiceFaild(typeof(Service));
                bool isServiceError = false;
                try
                {
                    // A configured helper type is created with its parameterless constructor and
                    // called directly. It is given an empty condition and a fresh ServiceContext.
                    if (helperType != null)
                    {
                        container2 = (Activator.CreateInstance(helperType) as ICacheService)
                            .GetListWithCRC("", crc, new ServiceContext());
                    }
                    else
                    {
                        // A named delegate is invoked with an empty condition and the checksum. An
                        // empty name falls back to the contract's own GetListWithCRC through
                        // CallWithProxyCache.
                        if (!string.IsNullOrEmpty(methodName))
                            container2 = method.Invoke("", crc);
                        else
                            container2 = ServiceProvider.CallWithProxyCache<Service, DTOContainer>("", crc);
                    }
                }
                catch (Exception)
                {
                    // Without the fallback flag, the exception leaves LoadData and the cache is
                    // not changed.
                    if (!loadClientIfServiceFaild)
                        throw;

                    container2 = null;
                    isServiceError = true;
                }

                // A null reply, or a failed call under fallback, keeps the base container but
                // marks it Refreshed false. When there is no base either, the cache is left as it
                // was.
                if (container2 == null && container != null)
                {
                    var serverData = new ProxyListResult(container, false, crc, CurrentOfficeId);
                    serverData.LoadingServiceFailed = isServiceError;

                    Cache.Instance.AddItem(path, serverData);
                }
                else if (container2 != null)
                {
                    // The checksum stored for the next load is computed from the new container by
                    // SerializeHelper.MemorySerializer.
                    var newCRC = SerializeHelper.MemorySerializer(container2);
                    var clientData = new ProxyListResult(container2, true, newCRC, CurrentOfficeId);
                    // The container is saved to the key's file only off the server; that file
                    // seeds the base on later loads.
                    if (!ServerContext.IsServerValid)
                    {
                        SerializeHelper.Serialize(path, container2);
                    }

                    Cache.Instance.AddItem(path, clientData);
                }
            }
        }

        /// <summary>
        /// Takes the first generic property whose first type argument is ReturnType and casts it
        /// with as. First throws InvalidOperationException when no property matches, and the cast
        /// gives null when that property is not a List&lt;ReturnType&gt;. Example: a container with
        /// List&lt;BankDto&gt; BankLst serves ReturnType BankDto.
        /// </summary>
        private List<ReturnType> GetResultFromContainer<ReturnType>(DTOContainer clientContainer)
        {
            var genericProperties = clientContainer.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType).ToList();
            var propertyInfo = genericProperties.First(p => p.PropertyType.GetGenericArguments().First() == typeof(ReturnType));
            return propertyInfo.GetValue(clientContainer, null) as List<ReturnType>;
        }

        /// <summary>
        /// Reads only what is already cached for that office and never loads; gives null when
        /// nothing is cached.
        /// </summary>
        public List<ReturnType> GetLoadedListForSpecificOffice<Service, ReturnType>(string methodName, long officeRef) where Service : ICacheService
        {
            var path = GetServiceFullName<Service>(methodName, officeRef);

            if (Cache.Instance.ContainsKey(path))
            {
                DTOContainer container = GetProxyList(path).Container;
                return GetResultFromContainer<ReturnType>(container);
            }

            return null;
        }

        /// <summary>
        /// Reports whether the stored entry is older data kept after the service call threw. It
        /// does not load, so it gives false when no entry exists.
        /// </summary>
        public bool IsServiceLoadingDataFailed<Service>(Func<string, string, DTOContainer> method) where Service : ICacheService
        {

            var path = GetServiceFullName<Service>(method.Method.Name);

            bool result = false;
            if (Cache.Instance.ContainsKey(path))
                result = GetProxyList(path).LoadingServiceFailed;
            return result;
        }
    }
}
