/*
 * Calls WCF services on the client through channels from ChannelProvider and logs the start,
 * completion and failure of each call. CallWithProxyCache invokes the checksum operation directly.
 * CacheAnonymousCallWithResult finds a named operation by reflection through GetMethod, which adds
 * a fresh ServiceContext after or before the arguments. In both, a failure whose message contains
 * EndPointNotFoundMessage becomes an EndpointNotFoundException naming the service, and other
 * errors are logged and rethrown. A static map of cacheable graph paths lets one value per path be
 * kept and put back into later containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Common;
using Common.DTO;
using WcfUtils;

namespace EnterpriseFramework.Client.ServiceProvider
{
    public partial class ServiceProvider
    {
        /// <summary>
        /// Matched as a substring of exception messages, so changing this text changes which
        /// failures become EndpointNotFoundException.
        /// </summary>
        public static string EndPointNotFoundMessage = "There is no Endpoint Registered in the Router Service to Reponse The Request";
        /// <summary>
        /// Gives one entry per argument, in order. A null argument gives a null type, which
        /// Type.GetMethod rejects with ArgumentNullException, so GetMethod then falls back to its
        /// name-only lookup.
        /// </summary>
        private static Type[] GetParametersType(object[] parameters)
        {
            List<Type> result = new List<Type>();
            foreach (var item in parameters)
            {
                if (item == null)
                    result.Add(null);
                else
                    result.Add(item.GetType());
            }
            return result.ToArray();
        }

        /// <summary>
        /// Maps a graph path to its kept value; null means the path is registered but no value has
        /// been captured yet.
        /// </summary>
        private static Dictionary<string, object> CacheablePath = new Dictionary<string, object>();
        /// <summary>
        /// Registering a path twice keeps any value already captured for it.
        /// </summary>
        public static void DefineCacheablePath(string path)
        {
            if (!CacheablePath.ContainsKey(path))
                CacheablePath.Add(path, null);
        }
        /// <summary>
        /// For each registered path in the graph, it uses the container property named path plus
        /// Lst (Bank gives BankLst). The first time, the property is read and its value kept if
        /// non-null; later calls write the kept value into the property. Paths without such a
        /// property are skipped.
        /// </summary>
        private static void fillCacheablePath(DTOContainer container, ObjectGraphDesc g)
        {
            foreach (var path in g.GraphPaths)
            {
                if (CacheablePath.ContainsKey(path))
                {
                    if (CacheablePath[path] == null)
                    {
                        if (container.GetType().GetProperty(path + "Lst") == null)
                            continue;
                        var value = container.GetType().GetProperty(path + "Lst").GetValue(container, null);
                        if (value != null)
                            CacheablePath[path] = value;
                    }
                    else
                    {
                        if (container.GetType().GetProperty(path + "Lst") == null)
                            continue;
                        container.GetType().GetProperty(path + "Lst").SetValue(container, CacheablePath[path], null);
                    }

                }
            }
        }

        /// <summary>
        /// Builds a new graph without the registered paths that already hold a value, so those are
        /// not requested again; fillCacheablePath then writes the kept values back. Unregistered
        /// paths, and registered ones that are still null, stay in the graph.
        /// </summary>
        private static ObjectGraphDesc RemoveCacheableService(ObjectGraphDesc g)
        {
            ObjectGraphDesc g1 = new ObjectGraphDesc();
            foreach (var path in g.GraphPaths)
            {
                if (CacheablePath.ContainsKey(path))
                {
                    if (CacheablePath[path] == null)
                    {
                        g1.AddPath(path);
                    }
                }
                else g1.AddPath(path);
            }
            return g1;
        }

        public ServiceProvider()
        {

        }


        /// <summary>
        /// Creates a channel, resolves methodName with the checksum as its only argument, and
        /// invokes it by reflection. A TargetInvocationException is unwrapped so the caller sees
        /// the service's own exception.
        /// </summary>
        public static ContainerType CacheAnonymousCallWithResult<ServiceType, ContainerType>(string methodName, string crc) where ServiceType : ICacheService
        {
            string traceMessage = string.Format("{0} of {1} is", methodName, typeof(ServiceType).Name);
            LogHandler.Info(traceMessage + " Started");

            object value;
            ContainerType container;
            try
            {
                var service = WcfUtils.ClientUtils.ChannelProvider.CreateChannel<ServiceType>("");

                // The checksum goes with a ServiceContext, so the target method must take
                // (string, ServiceContext) or (ServiceContext, string).
                object[] parameters;
                MethodInfo method = GetMethod(typeof(ServiceType), methodName, new object[] { crc }, out parameters);

                try
                {
                    value = method.Invoke(service, parameters);
                    LogHandler.Info(traceMessage + " Completed");
                    container = (ContainerType)value;

                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains(EndPointNotFoundMessage))
                    {
                        throw new EndpointNotFoundException(String.Format("There is no {0} Endpoint Registered in the Router Service ", typeof(ServiceType).Name));
                    }
                    else
                    {
                        if (ex is TargetInvocationException && ex.InnerException != null)
                        {
                            throw ex.InnerException;
                        }
                        else
                            throw;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.Error(traceMessage + " failed");
                LogHandler.Error(ex);
                throw;
            }
            return container;
        }

        /// <summary>
        /// Looks the operation up on the contract and its base contracts (a channel's own type does
        /// not show inherited operations). It takes the arguments and a ServiceContext, last or, as
        /// in the Update operations, first; parameters are given back in the order it takes them.
        /// </summary>
        private static MethodInfo GetMethod(Type contract, string methodName, object[] args, out object[] parameters)
        {
            parameters = MakeValidParam(args);
            var parametersType = GetParametersType(parameters);
            var firstContextType = GetParametersType(MakeFirstContextParams(args));
            MethodInfo method = null;
            // Tries the contract first, then each interface it inherits, and stops at the first
            // match. For each type, the signature with the context last is tried before the one
            // with the context first.
            foreach (var type in new[] { contract }.Concat(contract.GetInterfaces()))
            {
                try
                {
                    method = type.GetMethod(methodName, parametersType) ?? type.GetMethod(methodName, firstContextType);
                }
                catch
                {
                    // Reached when a null argument leaves a null type. This name-only lookup
                    // throws AmbiguousMatchException if the type has several methods with that
                    // name, and that exception is not caught here.
                    method = type.GetMethod(methodName);
                }
                if (method != null)
                    break;
            }

            if (method == null)
            {
                // A null argument leaves a null type in parametersType, and f.Name then throws
                // while this message is being built.
                string hasParamsType = string.Join(",", parametersType.Select(f => f.Name));
                string msg = string.Format("the {0} not Support Operation:\"{1}\" With Paramaters:\"{2}\"", contract.Name, methodName, hasParamsType);
                throw new NotSupportedException(msg);
            }
            // Example: args {"abc"} first become {"abc", ctx}; when the match is (ServiceContext,
            // string), they are rebuilt as {ctx, "abc"} with a new context.
            if (method.GetParameters().Select(p => p.ParameterType).FirstOrDefault() == typeof(ServiceContext))
                parameters = MakeFirstContextParams(args);
            return method;
        }
        /// <summary>
        /// This method and AnonymousCallWithParams only forward their params array, unchanged, to
        /// AnonymousCallWithResult and AnonymousCall.
        /// </summary>
        public static ContainerType AnonymousCallWithResultAndParams<ServiceType, ContainerType>(string methodName, params object[] param)
            where ServiceType : IService2
        {
            return AnonymousCallWithResult<ServiceType, ContainerType>(methodName, param);
        }
        public static void AnonymousCallWithParams<ServiceType>(string methodName, params object[] param) where ServiceType : IService2
        {
            AnonymousCall<ServiceType>(methodName, param);
        }
        /// <summary>
        /// Calls GetListWithCRC on the channel with a fresh ServiceContext and casts the reply to
        /// ContainerType. A reply of another type throws InvalidCastException, which is logged and
        /// rethrown like any other failure.
        /// </summary>
        public static ContainerType CallWithProxyCache<ServiceType, ContainerType>(string condition, string CRC) where ServiceType : ICacheService where ContainerType : DTOContainer
        {
            string traceMessage = string.Format("CallWithProxyCache<ServiceType, ContainerType>(string condition, string CRC) of {0} is", typeof(ServiceType).Name);
            LogHandler.Info(traceMessage + " Started");
            try
            {
                var service = WcfUtils.ClientUtils.ChannelProvider.CreateChannel<ServiceType>("");

                var chclient = (ServiceType)service;


                try
                {
                    var r = chclient.GetListWithCRC(condition, CRC, new ServiceContext());
                    LogHandler.Info(traceMessage + " Completed");

                    return (ContainerType)r;

                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains(EndPointNotFoundMessage))
                    {
                        throw new EndpointNotFoundException(String.Format("There is no {0} Endpoint Registered in the Router Service ", typeof(ServiceType).Name));
                    }
                    else
                    {
                        if (ex is TargetInvocationException && ex.InnerException != null)
                        {
                            throw ex.InnerException;
                        }
                        else
                            throw;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.Error(traceMessage + " failed");
                LogHandler.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Copies the arguments and appends a new ServiceContext; null or empty input gives just
        /// the context. Example: {"x", 5} becomes {"x", 5, ctx}.
        /// </summary>
        private static object[] MakeValidParam(params object[] param)
        {
            object[] Result = new object[0];
            if (param == null || param.Length == 0)
                Result = new object[] { new ServiceContext() };
            else
            {
                Array.Resize(ref Result, param.Length + 1);
                for (int i = 0; i < param.Length; i++)
                {
                    Result.SetValue(param[i], i);
                }
                Result.SetValue(new ServiceContext(), Result.Length - 1);
            }
            return Result;
        }
        /// <summary>
        /// Like MakeValidParam, but puts the new ServiceContext first: {"x", 5} becomes {ctx, "x",
        /// 5}.
        /// </summary>
        private static object[] MakeFirstContextParams(object[] param)
        {
            var Result = new List<object>();
            if (param == null || param.Length == 0)
                Result.Add(new ServiceContext());
            else
            {
                Result.Add(new ServiceContext());
                for (int i = 0; i < param.Length; i++)
                {
                    Result.Add(param[i]);
                }
            }
            return Result.ToArray();
        }

    }
}
