using WcfUtils;

namespace Notification.Host
{
    class Program
    {
        static void Main(string[] args)
        {
            RendanixServiceBase.StartService<NotificationHost>(args);
        }
    }
}
