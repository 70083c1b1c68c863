using System;
using System.Linq;
using System.ServiceProcess;

namespace WcfUtils
{
    /// <summary>
    /// Base of the programs' hosts. As a Windows service, OnStart loads the services; started from
    /// a console, or with the argument "console" (Mono reports no interactive session), the host
    /// loads them in the foreground and stops when LoadServices returns.
    /// </summary>
    public abstract class RendanixServiceBase : ServiceBase
    {
        public static void StartService<T>(string[] args) where T : RendanixServiceBase, new()
        {
            var service = new T();
            if (Environment.UserInteractive || args.Any(a => a.TrimStart('-', '/').Equals("console", StringComparison.OrdinalIgnoreCase)))
            {
                service.OnStart(args);
                service.OnStop();
                service.Dispose();
            }
            else
            {
                ServiceBase.Run(service);
            }
        }

        protected override void OnStart(string[] args)
        {
            Log(ServiceName + " is starting");
            LoadServices();
        }

        public abstract void LoadServices();

        public virtual void Log(string message)
        {
            Console.WriteLine(message);
        }
    }
}
