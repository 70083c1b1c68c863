using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using Common;
using WcfUtils;

namespace EnterpriseFramework.Client.ServiceProvider
{
    public partial class ServiceProvider
    {
        /// <summary>
        /// Calls the operation of the contract named methodName with the given arguments and the
        /// call's ServiceContext, on a new channel that is closed afterwards.
        /// </summary>
        public static void AnonymousCall<ServiceType>(string methodName, params object[] args) where ServiceType : IService2
        {
            CallOperation<ServiceType>(methodName, args);
        }

        /// <summary>
        /// Same as AnonymousCall, giving back what the operation returns.
        /// </summary>
        public static ContainerType AnonymousCallWithResult<ServiceType, ContainerType>(string methodName, params object[] args) where ServiceType : IService2
        {
            return (ContainerType)CallOperation<ServiceType>(methodName, args);
        }

        private static object CallOperation<ServiceType>(string methodName, object[] args)
        {
            string traceMessage = string.Format("{0} of {1} is", methodName, typeof(ServiceType).Name);
            LogHandler.Info(traceMessage + " Started");
            var service = WcfUtils.ClientUtils.ChannelProvider.CreateChannel<ServiceType>("");
            try
            {
                bool contextFirst;
                MethodInfo method = FindOperation(typeof(ServiceType), methodName, args ?? new object[0], out contextFirst);
                var parameters = contextFirst ? MakeFirstContextParams(args) : MakeValidParam(args);
                try
                {
                    object value = method.Invoke(service, parameters);
                    LogHandler.Info(traceMessage + " Completed");
                    return value;
                }
                catch (Exception ex)
                {
                    var error = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    if (error.Message.Contains(EndPointNotFoundMessage))
                        throw new EndpointNotFoundException(String.Format("There is no {0} Endpoint Registered in the Router Service ", typeof(ServiceType).Name));
                    ExceptionDispatchInfo.Capture(error).Throw();
                    throw;
                }
            }
            catch (Exception ex)
            {
                LogHandler.Error(traceMessage + " failed");
                LogHandler.Error(ex);
                throw;
            }
            finally
            {
                CloseChannel(service as ICommunicationObject);
            }
        }

        /// <summary>
        /// The operation is looked up on the contract and its base contracts (a channel's own type
        /// does not show inherited operations). It takes the arguments in order plus a
        /// ServiceContext, which is its last parameter or, as in the Update operations, its first.
        /// </summary>
        private static MethodInfo FindOperation(Type contract, string methodName, object[] args, out bool contextFirst)
        {
            var methods = new[] { contract }.Concat(contract.GetInterfaces())
                .SelectMany(t => t.GetMethods())
                .Where(m => m.Name == methodName);
            foreach (var method in methods)
            {
                var parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
                if (parameters.Length != args.Length + 1)
                    continue;
                contextFirst = parameters[0] == typeof(ServiceContext);
                if (!contextFirst && parameters[parameters.Length - 1] != typeof(ServiceContext))
                    continue;
                var argumentTypes = contextFirst ? parameters.Skip(1).ToArray() : parameters.Take(args.Length).ToArray();
                if (argumentTypes.Select((type, i) => ArgumentFits(type, args[i])).All(fits => fits))
                    return method;
            }
            string hasParamsType = string.Join(",", args.Select(f => f == null ? "null" : f.GetType().Name));
            string msg = string.Format("the {0} not Support Operation:\"{1}\" With Paramaters:\"{2}\"", contract.Name, methodName, hasParamsType);
            throw new NotSupportedException(msg);
        }

        private static bool ArgumentFits(Type parameterType, object arg)
        {
            if (arg == null)
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            return parameterType.IsInstanceOfType(arg);
        }

        /// <summary>
        /// Closes the channel, or aborts it when it is faulted or its close fails.
        /// </summary>
        public static void CloseChannel(ICommunicationObject channel)
        {
            if (channel == null)
                return;
            try
            {
                if (channel.State == CommunicationState.Faulted)
                    channel.Abort();
                else
                    channel.Close();
            }
            catch
            {
                channel.Abort();
            }
        }
    }
}
