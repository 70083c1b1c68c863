/*
 * Contract for filter dialects: Match reports whether a buffered message satisfies a
 * subscription's filter.
 */
using System.ServiceModel.Channels;
using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.FilterEvaluators
{
    public interface ISubscriptionFilterEvaluator
    {
        bool Match(MessageBuffer buffer, Filter filter);
    }
}
