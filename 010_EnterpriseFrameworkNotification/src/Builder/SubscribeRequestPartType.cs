/*
 * Enumerates the seven kinds of part a subscribe request may carry.
 */
namespace EnterpriseFramework.Notification.Builder
{
    public enum SubscribeRequestPartType { Header, Topic, DeliveryMode, NotifyTo, ErrorReportTo, Expire, Filter };
}
