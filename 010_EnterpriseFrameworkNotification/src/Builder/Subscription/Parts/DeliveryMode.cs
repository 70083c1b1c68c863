/*
 * Delivery modes numbered from one, so Push is 1 and Trap is 6.
 */
namespace EnterpriseFramework.Notification.Builder.Subscription.Parts
{
    public enum DeliveryMode { Push = 1, PushWithAck, Wrapped, Batched, Pull, Trap };
}
