/*
 * Each request part checks its own settings, then copies them onto a request of type T.
 */
using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder
{
    /// <typeparam name="T"></typeparam>
    public interface IRequestPart<T>
    {
        void Validate();
        void Build(T request);
    }
}
