using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder
{
    /// <summary>
    /// A part of a subscribe request.
    /// </summary>
    public interface ISubscribeRequestPart : IRequestPart<SubscribeRequest>
    {
    }

    /// <summary>
    /// A part of a renew request.
    /// </summary>
    public interface IRenewRequestPart : IRequestPart<RenewRequest>
    {
    }

    /// <summary>
    /// A part of a status request.
    /// </summary>
    public interface IStatusRequestPart : IRequestPart<StatusRequest>
    {
    }

    /// <summary>
    /// A part of an unsubscribe request.
    /// </summary>
    public interface IUnsubscribeRequestPart : IRequestPart<UnsubscribeRequest>
    {
    }
}
