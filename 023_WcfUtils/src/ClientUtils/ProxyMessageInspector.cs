/*
 * Client message inspector that adds a ServiceAddressHeader, carrying the stored name and value,
 * to each outgoing request and passes replies through unchanged.
 */
using System.ServiceModel.Dispatcher;

namespace WcfUtils.ClientUtils
{
    using System.ServiceModel.Channels;

    public class ProxyMessageInspector : IClientMessageInspector
    {
        private string _HeaderName = string.Empty;
        private string _HeaderValue = string.Empty;

        public ProxyMessageInspector(string headerName, string headerValue)
        {
            _HeaderName = headerName;
            _HeaderValue = headerValue;
        }
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {

        }

        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            request.Headers.Add(new ServiceAddressHeader(_HeaderName, _HeaderValue));
            // No correlation state is needed, so AfterReceiveReply receives null.
            return null;
        }
    }
}
