/*
 * Client endpoint behavior that sets ClientRuntime.MaxFaultSize to the size given at construction;
 * only ApplyClientBehavior acts, so on a service endpoint it changes nothing.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WcfUtils.ClientUtils
{
    /// <summary>
    /// Client behavior that lets faults up to the given size reach the caller whole.
    /// </summary>
    public class SetMaxFaultSizeBehavior : IEndpointBehavior
    {
        private readonly int _size;

        public SetMaxFaultSizeBehavior(int size)
        {
            _size = size;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // The value is passed through unchecked; it takes effect when the client runtime is
            // built, so the behavior must be added before the channel opens.
            clientRuntime.MaxFaultSize = _size;
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
