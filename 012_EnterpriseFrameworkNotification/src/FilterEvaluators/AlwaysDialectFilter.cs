using System.ServiceModel.Channels;
using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.FilterEvaluators
{
    /// <summary>
    ///     Assumes the message always passes the filter evaluation,
    ///     i.e., no filter is specified.
    /// </summary>
    public class AlwaysDialectFilter : ISubscriptionFilterEvaluator
    {
        #region ISubscriptionFilterEvaluator Members

        /// <summary>
        /// Ignores both arguments, so a null filter is accepted.
        /// </summary>
        public bool Match(MessageBuffer buffer, Filter filter)
        {
            return true;
        }

        #endregion
    }
}
