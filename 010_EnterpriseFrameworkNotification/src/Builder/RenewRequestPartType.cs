/*
 * Enumerates the renew request part kinds: an identifier and an expiry.
 */
namespace EnterpriseFramework.Notification.Builder
{
    public enum RenewRequestPartType { Identifier, Expires };
}
