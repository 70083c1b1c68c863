/*
 * Message header named serviceAddress in the empty namespace, with no content; its only data is
 * one attribute on its start element. For name "target" and value "Order.svc" the header is
 * written roughly as <serviceAddress target="Order.svc"/>, plus any standard attributes the base
 * class adds.
 */
using System.ServiceModel.Channels;

namespace WcfUtils.ClientUtils
{
    using System.ServiceModel;
    using System.Xml;

    public class ServiceAddressHeader : MessageHeader
    {
        string AttributeName = string.Empty;
        string AttributeValue = string.Empty;

        public ServiceAddressHeader(string attributename, string attributevalue)
        {
            AttributeName = attributename;
            AttributeValue = attributevalue;
        }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {

        }

        protected override void OnWriteStartHeader(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            base.OnWriteStartHeader(writer, messageVersion);
            // Must come after the base call, which opens the header element; an attribute can only
            // be written while the start tag is still open.
            writer.WriteAttributeString(AttributeName, AttributeValue);
        }
        public override string Name
        {
            get
            {
                return "serviceAddress";
            }
        }

        public override string Namespace
        {
            get { return ""; }
        }
    }
}
