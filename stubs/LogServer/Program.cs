// Stand-in for the remote log service program (not in this code): hosts LogService over net.tcp
// (security None) on localhost until Enter, with the aspect filter read from its config.
using System;
using System.Configuration;
using System.ServiceModel;
using Log4net.Common;

namespace LogServer
{
    public class LogServerHost
    {
        ServiceHost _host;

        public static void Main(string[] args)
        {
            var settings = ConfigurationManager.AppSettings;
            var filter = new AspectFilter();
            foreach (var part in new IAspectFilter[] { filter.ClassType, filter.Network, filter.Layer, filter.Application, filter.Ips })
            {
                var name = part.GetType().Name.Substring(2);
                part.Like = settings[name + ".Like"] ?? "";
                part.Unlike = settings[name + ".Unlike"] ?? "";
            }
            var host = new LogServerHost();
            var port = int.Parse(settings["Port"]);
            host.Start(port, filter);
            Console.WriteLine("Log service stand-in has started on net.tcp://localhost:{0}/LogService", port);
            Console.ReadLine();
            host.Stop();
        }

        public void Start(int port, AspectFilter filter)
        {
            _host = new ServiceHost(new LogService(filter));
            _host.AddServiceEndpoint(typeof(ILog4netWcfAppender), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + port + "/LogService");
            _host.Open();
        }

        public void Stop()
        {
            if (_host != null)
                _host.Abort();
            _host = null;
        }
    }
}
