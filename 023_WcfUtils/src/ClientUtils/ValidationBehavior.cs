/*
 * With enabled set, adds a parameter inspector to each client operation that runs DataAnnotations
 * validation on the call's arguments before the message is built. With it cleared the behavior
 * adds nothing. A failing argument raises ValidationException from the proxy call.
 */
using System.ComponentModel.DataAnnotations;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WcfUtils.ClientUtils
{
    /// <summary>
    /// Validates the arguments of each call against their validation attributes before it leaves
    /// the client (when enabled); an invalid argument throws ValidationException and nothing is
    /// sent.
    /// </summary>
    public class ValidationBehavior : IEndpointBehavior
    {
        private readonly bool _enabled;

        public ValidationBehavior(bool enabled)
        {
            _enabled = enabled;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            if (!_enabled)
                return;
            // Runs once while the client runtime is built; each operation gets its own inspector.
            foreach (ClientOperation operation in clientRuntime.Operations)
                operation.ParameterInspectors.Add(new ValidationParameterInspector());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        private class ValidationParameterInspector : IParameterInspector
        {
            public object BeforeCall(string operationName, object[] inputs)
            {
                foreach (var input in inputs)
                {
                    // Null, primitive and string arguments are skipped; true validates every
                    // property attribute, not only Required. Objects nested in an argument are not
                    // descended into.
                    if (input != null && !input.GetType().IsPrimitive && !(input is string))
                        System.ComponentModel.DataAnnotations.Validator.ValidateObject(input, new ValidationContext(input, null, null), true);
                }
                // The return value would be AfterCall's correlation state, which AfterCall does
                // not use.
                return null;
            }

            public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
            {
            }
        }
    }
}
