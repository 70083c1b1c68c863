using System.Xml.XPath;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using EnterpriseFramework.StrategyFramework;
using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.FilterEvaluators
{
    /// <summary>
    ///     Dialect factory for subscription filtering.
    /// 
    /// This class uses the strategy framework to determine
    /// dialect based on an input
    /// </summary>
    public class FilterExecutionContext
    {
        private const string DefaultNamespace = "EnterpriseFramework.Notification.FilterEvaluators";
        private ISubscriptionFilterEvaluator _filter;

        /// <summary>
        /// An empty or unrecognized dialect falls back to AlwaysDialectFilter, which matches every
        /// message. Must be called before Match.
        /// </summary>
        public void Select(string dialectValue)
        {
            FilterDialect dia = new FilterDialect();
            string dialect = dia.GetDialect(dialectValue);
			
            if (string.IsNullOrEmpty(dialect))
                dialect = typeof (AlwaysDialectFilter).AssemblyQualifiedName;

            TypeStrategyCreator<ISubscriptionFilterEvaluator> fac =
                new TypeStrategyCreator<ISubscriptionFilterEvaluator>(DefaultNamespace, dialect);

            fac.CreateObjectHandler();
            _filter = fac.Strategy;
        }

        /// <summary>
        ///     Match filter against the message buffer based on the dialect.
        /// </summary>
        /// <param name="buffer">The message buffer.</param>
        /// <param name="filter">The subscription filter.</param>
        public bool Match(MessageBuffer buffer, Filter filter)
        {
            return _filter.Match(buffer, filter);
        }
    }
}
