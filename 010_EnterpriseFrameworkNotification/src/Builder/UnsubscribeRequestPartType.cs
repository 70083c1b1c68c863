/*
 * Enumerates the unsubscribe request part kinds; the identifier is the only one.
 */
namespace EnterpriseFramework.Notification.Builder
{
    public enum UnsubscribeRequestPartType { Identifier };
}
