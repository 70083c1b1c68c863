/*
 * Sets the filter on a subscribe request: a query string, its dialect, and namespace prefix
 * bindings used by the query. The first constructor marks the query as XPath, and Build then
 * supplies the XPath 1.0 dialect URI. The second constructor takes the dialect from the caller.
 * Validate requires every pair to have a non-blank prefix and namespace and the query to be
 * non-blank. A non-blank dialect is required only outside XPath mode.
 */
using System;
using System.Collections.Generic;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder.Subscription.Parts
{
    internal class FilterSubscriptionPart : ISubscribeRequestPart
    {
        private string _filter;
        private string _dialect;
        private bool _xpath;
        private IList<PrefixNameSpacePair> _prefixNameSpacePair = null;

        /// <param name="prefixNameSpacePair"></param>
        /// <param name="filter"></param>
        public FilterSubscriptionPart(IList<PrefixNameSpacePair> prefixNameSpacePair, string filter)
        {
            this._xpath = true;
            this._prefixNameSpacePair = prefixNameSpacePair;
            this._filter = filter;
        }

        /// <param name="dialect"></param>
        /// <param name="prefixNameSpacePair"></param>
        /// <param name="filter"></param>
        public FilterSubscriptionPart(string dialect, IList<PrefixNameSpacePair> prefixNameSpacePair, string filter)
        {
            this._xpath = false;
            this._dialect = dialect;
            this._prefixNameSpacePair = prefixNameSpacePair;
            this._filter = filter;
        }

        public void Validate()
        {
            // An empty list passes this loop and adds no namespace bindings.
            foreach (PrefixNameSpacePair pair in _prefixNameSpacePair)
            {
                if (pair.NameSpace == null || pair.NameSpace.Trim().Length == 0)
                    throw new BuildPartException("Url for namespace in query part can not be null or empty.");

                if (pair.Prefix == null || pair.Prefix.Trim().Length == 0)
                    throw new BuildPartException("Prefix for your namespace can not be null or empty.");
            }

            if (_filter == null || _filter.Trim().Length == 0)
                throw new BuildPartException("Filter expression can not be null or empty, filter must be in XPath format or use dialect to specify the filter type.");

            // XPath mode leaves _dialect null, so only the dialect constructor is held to this
            // check.
            if (!_xpath && (_dialect == null || _dialect.Trim().Length == 0))
                throw new BuildPartException("Filter dialect expression can not be null or empty");
        }

        public void Build(SubscribeRequest request)
        {
            foreach (PrefixNameSpacePair pair in _prefixNameSpacePair)
            {
                // Bindings are added to the request's filter namespaces in list order.
                request.Filter.Namespaces.Add(pair.Prefix, pair.NameSpace);
            }
            
            request.Filter.Query = _filter;

            // XPath-mode parts get the W3C XPath 1.0 recommendation URI as their dialect.
            // Dialect-mode parts pass the caller's string through unchanged.
            request.Filter.Dialect = (_xpath) ? "http://www.w3.org/TR/1999/REC-xpath-19991116" : _dialect;
        } 
    }
}
