/*
 * Returns the caller's IP address from the current WCF operation; it must run inside a service
 * operation, where OperationContext.Current and the remote endpoint property exist.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Common.sec
{
    public class SecurityHelper
    {
        public static string getClientIp()
        {
            OperationContext context = OperationContext.Current;
            MessageProperties prop = context.IncomingMessageProperties;
            RemoteEndpointMessageProperty endpoint =
                prop[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
                string ip=endpoint.Address;
            return ip;
        }


     

    }
}
