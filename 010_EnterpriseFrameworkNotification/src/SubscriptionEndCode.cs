/*
 * Subscription end reasons numbered from zero; None comes last, with value 4.
 */
namespace EnterpriseFramework.Notification
{
    public enum SubscriptionEndCode
    {
        DeliveryFailure,

        SourceShuttingDown,

        SourceCanceling,

        TimeoutExpiration,

        None
    };
}
