using System;
using System.Linq;
using System.Threading;
using Chatter;
using ChatServer;
using Common.sec.DTO;
using Xunit;

namespace Security.Tests
{
    public class ChatTests
    {
        // Connecting hands the connected users to ProxyEvent.
        [Fact]
        public void ConnectRaisesProxyEvent()
        {
            var server = new ChatServerHost();
            server.Start(18741);
            Person[] list = null;
            ChatProxySingleton.ProxyEventHandler handler = (s, e) => list = e.list;
            ChatProxySingleton.Instance.ProxyEvent += handler;
            try
            {
                ChatProxySingleton.Instance.Connect(new Person { Name = "joiner", UserName = "joiner" });
                Assert.Contains(list, p => p.UserName == "joiner");
                ChatProxySingleton.Instance.ExitChatSession(new Person { UserName = "joiner" });
            }
            finally
            {
                ChatProxySingleton.Instance.ProxyEvent -= handler;
                server.Stop();
            }
        }
    }
}
