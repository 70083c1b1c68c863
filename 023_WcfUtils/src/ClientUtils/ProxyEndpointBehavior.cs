/*
 * Endpoint behavior that registers a ProxyMessageInspector on the client side only. The inspector
 * is built from the header name and value given to the constructor, so every request sent through
 * the endpoint carries a serviceAddress header with that attribute. Binding parameters, the
 * dispatch side and validation are left unchanged. The values are fixed for each behavior instance
 * and passed on to the inspector it creates.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace WcfUtils.ClientUtils
{
    public class ProxyEndpointBehavior : IEndpointBehavior
    {

        public ProxyEndpointBehavior(string headerName, string headerValue)
        {
            _HeaderName = headerName;
            _HeaderValue = headerValue;
        }
        private string _HeaderName = string.Empty;
        private string _HeaderValue = string.Empty;
        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {

        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new ProxyMessageInspector(this._HeaderName, this._HeaderValue));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {

        }

        public void Validate(ServiceEndpoint endpoint)
        {

        }

        #endregion
    }
}
