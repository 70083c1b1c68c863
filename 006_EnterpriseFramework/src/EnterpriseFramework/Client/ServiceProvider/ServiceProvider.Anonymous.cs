/*
 * Calls service operations by name through reflection on a new channel made for each call.
 * AnonymousCall and AnonymousCallWithResult both go through CallOperation, which finds the method
 * with GetMethod, invokes it, and logs Started, Completed or failed through LogHandler.
 * Reflection's TargetInvocationException is unwrapped so callers see the operation's own exception
 * with its original stack trace. Any failure is logged and rethrown, and in every case the channel
 * is closed or aborted by CloseChannel.
 */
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
            // The operation's return value, if any, is dropped.
            CallOperation<ServiceType>(methodName, args);
        }

        /// <summary>
        /// Same as AnonymousCall, giving back what the operation returns.
        /// </summary>
        public static ContainerType AnonymousCallWithResult<ServiceType, ContainerType>(string methodName, params object[] args) where ServiceType : IService2
        {
            // A plain cast: a null result suits only reference types, and a wrong type throws
            // InvalidCastException.
            return (ContainerType)CallOperation<ServiceType>(methodName, args);
        }

        private static object CallOperation<ServiceType>(string methodName, object[] args)
        {
            string traceMessage = string.Format("{0} of {1} is", methodName, typeof(ServiceType).Name);
            LogHandler.Info(traceMessage + " Started");
            // Created before the try, so a failure here is neither logged by this method nor
            // followed by CloseChannel.
            var service = WcfUtils.ClientUtils.ChannelProvider.CreateChannel<ServiceType>("");
            try
            {
                object[] parameters;
                // GetMethod also builds the argument array actually passed to Invoke.
                MethodInfo method = GetMethod(typeof(ServiceType), methodName, args, out parameters);
                try
                {
                    object value = method.Invoke(service, parameters);
                    LogHandler.Info(traceMessage + " Completed");
                    return value;
                }
                catch (Exception ex)
                {
                    // Invoke wraps the operation's exception in TargetInvocationException; the
                    // inner one is what the service raised.
                    var error = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    // This message is turned into an EndpointNotFoundException naming the
                    // contract, so the original exception and its stack are not kept.
                    if (error.Message.Contains(EndPointNotFoundMessage))
                        throw new EndpointNotFoundException(String.Format("There is no {0} Endpoint Registered in the Router Service ", typeof(ServiceType).Name));
                    // Rethrows the unwrapped exception while keeping its original stack trace.
                    ExceptionDispatchInfo.Capture(error).Throw();
                    // Never runs, since the line above always throws; it only satisfies the rule
                    // that a catch must not fall through.
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Catches both the failures of GetMethod and the rethrown exceptions above, logs
                // them, and passes them on unchanged.
                LogHandler.Error(traceMessage + " failed");
                LogHandler.Error(ex);
                throw;
            }
            finally
            {
                // Runs on success and on failure alike, so no channel is left open.
                CloseChannel(service as ICommunicationObject);
            }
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
                // Close on a faulted channel throws, so a faulted channel is aborted instead.
                if (channel.State == CommunicationState.Faulted)
                    channel.Abort();
                else
                    channel.Close();
            }
            catch
            {
                // A failed Close, such as a timeout, still leaves the channel open, and Abort
                // releases it.
                channel.Abort();
            }
        }
    }
}
