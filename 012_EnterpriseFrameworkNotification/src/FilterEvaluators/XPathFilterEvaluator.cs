using System;
using System.Xml;
using System.Xml.XPath;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.FilterEvaluators
{
    /// <summary>
    ///     Evaluates messages based on subscription's filter and the XPath dialect.
    /// </summary>
    public class XPathFilterEvaluator : ISubscriptionFilterEvaluator
    {
        #region ISubscriptionFilterEvaluator Members

        /// <summary>
        /// Evaluates filter.Query against the buffered message, resolving prefixes from
        /// filter.Namespaces. An invalid query or evaluation error returns false instead of
        /// throwing.
        /// </summary>
        public bool Match(MessageBuffer buffer, Filter filter)
        {
            //Filter will now be an XPath Expression
            //Matches against the message buffer
            XmlNamespaceManager xmlnsManager =
                         new XmlNamespaceManager(new XmlDocument().NameTable);
            string searchStr = String.Empty;
            // Keys are prefixes and values are namespace URIs. A duplicate prefix in the map would
            // be overwritten by the later entry.
            foreach (System.Collections.DictionaryEntry prefixNS in filter.Namespaces)
            {
                xmlnsManager.AddNamespace(prefixNS.Key.ToString(),
                    prefixNS.Value.ToString());
                searchStr += string.Format("Name:{0} & Value:{1} --- ",
                    prefixNS.Key.ToString(),
                    prefixNS.Value.ToString());
            }

            try
            {
                // The query is evaluated over the envelope as XPathMessageFilter.Match(buffer) does,
                // since Mono implements none of XPathMessageFilter's Match methods.
                XmlDocument envelope = new XmlDocument();
                using (XmlWriter writer = envelope.CreateNavigator().AppendChild())
                    buffer.CreateMessage().WriteMessage(writer);

                return (bool)envelope.CreateNavigator().Evaluate("boolean(" + filter.Query + ")", xmlnsManager);
            }
            catch (Exception)
            {
                string msg =
                    string.Format(
                        "Exception Accourd in XPathFilterEvaluator.Match With Parameter filter.Query :{0}  & nameSpace: ",
                        filter.Query, searchStr);
            }

            return false;
        }

        #endregion
    }
}
