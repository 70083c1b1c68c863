/*
 * Adds a caller-identity header to each outgoing request on the endpoint it is attached to, and
 * traces the elapsed time when a reply arrives. ApplyClientBehavior registers this same instance
 * as a client message inspector. BeforeSendRequest stamps the header and starts a stopwatch, and
 * WCF hands that back as correlation state to AfterReceiveReply for the trace line.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WcfUtils.Track
{
    /// <summary>
    /// Client behavior that tells the service who calls: each request carries the "ClientCallTrack"
    /// header with the client's machine, user and process, and the call's duration is traced when
    /// its reply arrives.
    /// </summary>
    public class ClientCallTrackBehavior : IEndpointBehavior, IClientMessageInspector
    {
        public const string HeaderName = "ClientCallTrack";
        public const string HeaderNamespace = "http://www.enterpriseframework.org/wcfutils/track";

        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Without this registration neither inspector method runs; the other three behavior
            // hooks do nothing.
            clientRuntime.MessageInspectors.Add(this);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion

        #region IClientMessageInspector Members

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // For machine build01, user svc and process 42 the header value is build01\svc [42].
            var client = string.Format("{0}\\{1} [{2}]", Environment.MachineName, Environment.UserName, Process.GetCurrentProcess().Id);
            request.Headers.Add(MessageHeader.CreateHeader(HeaderName, HeaderNamespace, client));
            // The action name and the running stopwatch become the correlation state, and timing
            // starts only after the header has been added.
            return new Tuple<string, Stopwatch>(request.Headers.Action, Stopwatch.StartNew());
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // Any other correlation state, null included, is ignored, so no trace line is written.
            var call = correlationState as Tuple<string, Stopwatch>;
            if (call != null)
                Trace.WriteLine(string.Format("{0} took {1} ms", call.Item1, call.Item2.ElapsedMilliseconds), "ClientCallTrack");
        }

        #endregion
    }
}
