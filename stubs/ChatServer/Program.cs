// Stand-in for the chat server program (not in this code): hosts ChatService over net.tcp
// (security None) on localhost until Enter.
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using Common.sec;

namespace ChatServer
{
    public class ChatServerHost
    {
        ServiceHost _host;

        public static void Main(string[] args)
        {
            var host = new ChatServerHost();
            var port = int.Parse(ConfigurationManager.AppSettings["Port"]);
            host.Start(port);
            Console.WriteLine("Chat server stand-in has started on net.tcp://localhost:{0}/ChatService", port);
            Console.ReadLine();
            host.Stop();
        }

        public void Start(int port)
        {
            _host = new ServiceHost(new ChatService());
            // Every client stays connected while it is online, so sessions are not throttled.
            _host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentSessions = int.MaxValue, MaxConcurrentCalls = int.MaxValue });
            _host.AddServiceEndpoint(typeof(IChatService), new NetTcpBinding(SecurityMode.None) { MaxConnections = int.MaxValue }, "net.tcp://localhost:" + port + "/ChatService");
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
