using System.ServiceModel;

namespace EnterpriseFramework.Notification
{
    /// <summary>
    /// The notification manager's contract: firing event messages to the subscribers of their
    /// topic, and cancelling the subscriptions of a topic.
    /// </summary>
    [ServiceContract]
    public interface INotificationManager : INotificationCancelOperation, INotificationFireOperation
    {
    }
}
