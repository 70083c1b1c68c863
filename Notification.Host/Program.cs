using System.Configuration;
using System.Reflection;
using EnterpriseFramework.Security.Common;
using WcfUtils;

namespace Notification.Host
{
    class Program
    {
        static void Main(string[] args)
        {
            // Under Mono the first touch of System.Web's hosting (WebHostingHelper.IsHosted, reached by
            // every logged error through LoginCredential.CurrentLogin) puts System.Web's configuration
            // system in place, which fails on every SingleTagSectionHandler section read again
            // (timerWatchdog, read for each subscription). As the tests' MonoConfiguration does, it is
            // touched once here and the program's own put back; .NET has no such field.
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            if (configSystem != null)
            {
                var own = configSystem.GetValue(null);
                var hosted = WebHostingHelper.IsHosted;
                configSystem.SetValue(null, own);
            }
            RendanixServiceBase.StartService<NotificationHost>(args);
        }
    }
}
