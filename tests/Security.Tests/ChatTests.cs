/*
 * Tests chat against a chat server hosted in-process by ChatServerFixture on a free local port.
 * ChatEars turns each callback into a text line, stored under a lock, and lets a test poll for an
 * expected line. The tests connect through ChatProxySingleton and through separate ChatProxy
 * peers, log in with the seeded credentials, and check who hears what. Because SetClientAddress
 * only affects channels made after it, the fixture has to redirect the IChatService endpoint
 * before any chat channel is opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Chatter;
using ChatServer;
using Common.sec;
using Common.sec.DTO;
using EnterpriseFramework.Security;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The chat server the test configuration points at (ChatServerActivation is on, so every
    /// login goes online): stubs/ChatServer, hosted here beside the security services' stand-in.
    /// </summary>
    public sealed class ChatServerFixture : IDisposable
    {
        readonly ChatServerHost _chat = new ChatServerHost();

        public ChatServerFixture()
        {
            // The client endpoint for IChatService is redirected to the chosen port before the
            // host starts listening on it.
            var port = Hosted.FreePort();
            Hosted.SetClientAddress("Common.sec.IChatService", "net.tcp://localhost:" + port + "/ChatService");
            _chat.Start(port);
        }

        public void Dispose() { _chat.Stop(); }
    }

    // A chat client's ears: what reached it, in order.
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ChatEars : IChatCallback, IChatClient
    {
        /// <summary>
        /// Callbacks arrive on WCF threads (no synchronization context, ConcurrencyMode.Multiple)
        /// while the test thread reads, so every access to _heard locks it.
        /// </summary>
        readonly List<string> _heard = new List<string>();
        void Hear(string what) { lock (_heard) _heard.Add(what); }
        public void Receive(Person sender, string message) { Hear(sender.UserName + ": " + message); }
        public void ReceiveWhisper(Person sender, string message) { Hear(sender.UserName + " whispers: " + message); }
        public void UserEnter(Person person) { Hear(person.UserName + " entered"); }
        public void UserLeave(Person person) { Hear(person.UserName + " left"); }
        public void ForceLeave() { Hear("forced out"); }
        /// <summary>
        /// Records the same line as ForceLeave, so a test cannot tell the two apart.
        /// </summary>
        public void UserForceLeave() { ForceLeave(); }

        /// <summary>
        /// Polls every 20 ms for up to 10 s of wall-clock time; on timeout the last Assert.Contains
        /// fails and shows what was heard.
        /// </summary>
        public void Await(string what)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < until)
            {
                lock (_heard) if (_heard.Contains(what)) return;
                Thread.Sleep(20);
            }
            lock (_heard) Assert.Contains(what, _heard);
        }

        /// <summary>
        /// Counts exact matches, which lets a test prove that a line arrived once, not just that it
        /// arrived.
        /// </summary>
        public int Count(string what) { lock (_heard) return _heard.Count(h => h == what); }
    }

    [Collection("SecurityServer")]
    public class ChatTests
    {
        readonly PermissionSeed _seed = PermissionSeed.Get();

        // Connecting hands the connected users to ProxyEvent.
        [Fact]
        public void ConnectRaisesProxyEvent()
        {
            Person[] list = null;
            // The handler captures the list from the event args and is removed in finally, so the
            // shared singleton keeps no handler for later tests.
            ChatProxySingleton.ProxyEventHandler handler = (s, e) => list = e.list;
            ChatProxySingleton.Instance.ProxyEvent += handler;
            try
            {
                // The list is checked right after Connect returns, so the test relies on
                // ProxyEvent being raised before that; if it is not, list is still null and the
                // assert fails.
                ChatProxySingleton.Instance.Connect(new Person { Name = "joiner", UserName = "joiner" });
                Assert.Contains(list, p => p.UserName == "joiner");
                ChatProxySingleton.Instance.ExitChatSession(new Person { UserName = "joiner" });
            }
            finally
            {
                ChatProxySingleton.Instance.ProxyEvent -= handler;
            }
        }

        // A login goes online in the chat; what it says reaches the other client and back.
        [Fact]
        public void LoginChatsWithOthers()
        {
            // Logs out any earlier login first, so the login below is the only one online.
            LoginCredentialManager.Logout();
            var peerEars = new ChatEars();
            // The peer is a separate duplex proxy with its own ears, and it joins before the login
            // so it can hear the login enter.
            var peer = new ChatProxy(new InstanceContext(peerEars));
            var peerPerson = new Person { Name = "i9 peer", UserName = "i9peer" };
            peer.Join(peerPerson);
            var ears = new ChatEars();
            // Setting ChatClient before logging in is what routes the login's chat callbacks into
            // ears.
            LoginCredentialManager.ChatClient = ears;
            try
            {
                var login = LoginCredentialManager.CreateEnterpriseFrameworkLogin(PermissionSeed.UserName, PermissionSeed.Password, true, "key");
                peerEars.Await(PermissionSeed.UserName + " entered");
                Assert.True(ChatProxySingleton.Instance.CanOnline(PermissionSeed.UserName, ""));
                Assert.Contains("i9peer", ChatProxySingleton.Instance.GetPersonList().Select(p => p.UserName));
                ChatProxySingleton.Instance.SayAndClear(new Person { UserName = PermissionSeed.UserName }, null, "hello", false);
                peerEars.Await(PermissionSeed.UserName + ": hello");
                peer.Say(peerPerson, "hi");
                ears.Await("i9peer: hi");
                peer.Whisper(peerPerson, PermissionSeed.UserName, "psst");
                ears.Await("i9peer whispers: psst");
                // Logging out is expected to take the user offline, which the peer hears as a
                // leave.
                LoginCredentialManager.Logout();
                peerEars.Await(PermissionSeed.UserName + " left");
            }
            finally
            {
                // Abort, unlike Close, does not throw on a faulted channel, so cleanup still runs
                // if the test failed mid-session.
                LoginCredentialManager.ChatClient = null;
                peer.Abort();
            }
        }

        // Each login logs the earlier one out before going online, so logging in again keeps the
        // user online in the chat, and the key login's chat handler is added once.
        [Fact]
        public void LoginAgain_StaysOnline_AndHearsOnce()
        {
            var ears = new ChatEars();
            LoginCredentialManager.ChatClient = ears;
            try
            {
                // Three login variants in turn; after each, the user must still be online.
                LoginCredentialManager.CreateEnterpriseFrameworkLogin(PermissionSeed.UserName, PermissionSeed.Password, true, "key");
                LoginCredentialManager.CreateEnterpriseFrameworkLogin(PermissionSeed.UserName, PermissionSeed.Password, true);
                Assert.True(ChatProxySingleton.Instance.CanOnline(PermissionSeed.UserName, ""));
                LoginCredentialManager.CreateEnterpriseFrameworkLoginWithPolicy(PermissionSeed.UserName, PermissionSeed.Password, true);
                Assert.True(ChatProxySingleton.Instance.CanOnline(PermissionSeed.UserName, ""));
                LoginCredentialManager.CreateEnterpriseFrameworkLogin(PermissionSeed.UserName, PermissionSeed.Password, true, "key");
                Assert.Contains(PermissionSeed.UserName, ChatProxySingleton.Instance.GetPersonList().Select(p => p.UserName));
                // The message is delivered straight through the singleton; hearing it once shows
                // that repeating the key login did not attach its handler twice.
                ChatProxySingleton.Instance.Receive(new Person { UserName = "i15peer" }, "once");
                Assert.Equal(1, ears.Count("i15peer: once"));
            }
            finally
            {
                LoginCredentialManager.ChatClient = null;
                // Logs out in finally so the user is not left online for other tests.
                LoginCredentialManager.Logout();
            }
        }
    }
}
