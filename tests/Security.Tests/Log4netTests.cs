/*
 * Tests the log4net side of the system against a running log service and in isolation. One test
 * starts a LogServerHost on a free port and points the tests' client config for the appender
 * contract at it. It then reads back the aspect filter the service serves and checks each part
 * filter against types in this assembly. Next it round-trips a log4net event through
 * DataContractSerializer inside a LoggingEventContainer. The other test builds a filter locally
 * and checks that the whole filter needs every part to match; it logs out in a finally block so
 * the login does not leak into later tests.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using log4net.Core;
using EnterpriseFramework.Security;
using Log4net.Common;
using LogServer;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Joining the "SecurityServer" collection makes xunit run this class one test at a time with
    /// the other classes in that collection.
    /// </summary>
    [Collection("SecurityServer")]
    public class Log4netTests
    {
        readonly PermissionSeed _seed = PermissionSeed.Get();

        // The aspect filter comes from the log service, and its parts admit or reject types by
        // their Like and Unlike lists (the IPs part by the login's address); a log4net event
        // crosses in a LoggingEventContainer.
        [Fact]
        public void FilterFromLogServiceMatchesByRules()
        {
            var served = new AspectFilter();
            served.ClassType.Like = "Log4netTests";
            served.ClassType.Unlike = "*";
            served.Layer.Unlike = "Chatter";
            served.Application.Like = "tests";
            served.Application.Unlike = "*";
            var server = new LogServerHost();
            var port = Hosted.FreePort();
            Hosted.SetClientAddress("Log4net.Common.ILog4netWcfAppender", "net.tcp://localhost:" + port + "/LogService");
            server.Start(port, served);
            AspectFilter filter;
            try
            {
                filter = new Log4netSettingReader().GetFilterSetting();
            }
            finally
            {
                // Stopping in finally shuts the host even when reading the filter throws; the
                // assertions below run only on a filter that was read.
                server.Stop();
            }
            Assert.True(filter.ClassType.Match(typeof(Log4netTests)));
            Assert.False(filter.ClassType.Match(typeof(ChatTests)));
            Assert.True(filter.Layer.Match(typeof(Log4netTests)));
            // The Layer part holds only an Unlike of "Chatter", so a type from the Chatter
            // namespace is rejected while this test class passes.
            Assert.False(filter.Layer.Match(typeof(Chatter.ChatProxySingleton)));
            Assert.True(filter.Application.Match(typeof(Log4netTests)));
            Assert.False(filter.Application.Match(typeof(LogServerHost)));
            // Nothing was set on the served Network part, and the test expects a part with no
            // rules to admit the type.
            Assert.True(filter.Network.Match(typeof(LogServerHost)));
            // The Ips part judges by the login's address, so a login must exist before it is
            // asked.
            LoginCredentialManager.CreateEnterpriseFrameworkLoginByKey(PermissionSeed.UserName, PermissionSeed.Password, true);
            Assert.True(filter.Ips.Match(typeof(Log4netTests)));

            var logEvent = new LoggingEvent(typeof(Log4netTests), null, "Security.Tests", Level.Warn, "disk low", new IOException("full"));
            var serializer = new DataContractSerializer(typeof(LoggingEventContainer));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new LoggingEventContainer(logEvent));
            // WriteObject leaves the stream at its end, so it is rewound before ReadObject reads
            // the container back.
            stream.Position = 0;
            var carried = (LoggingEventContainer)serializer.ReadObject(stream);
            Assert.Equal("disk low", carried.Message);
            // The container carries the level as its name and the exception as its message text,
            // so Level.Warn arrives as "WARN" and the IOException as "full".
            Assert.Equal("WARN", carried.LogLevel);
            Assert.Equal("Security.Tests", carried.LoggerName);
            Assert.Equal("full", carried.Exception);
            Assert.Equal(logEvent.TimeStamp, carried.Timestamp);
        }

        // The filter as a whole matches a type when every part filter matches it.
        [Fact]
        public void FilterMatchesWhenEveryPartMatches()
        {
            var filter = new AspectFilter();
            filter.ClassType.Like = "Log4netTests";
            filter.ClassType.Unlike = "*";
            LoginCredentialManager.CreateEnterpriseFrameworkLoginByKey(PermissionSeed.UserName, PermissionSeed.Password, true);
            try
            {
                // Only ClassType has rules here, and the other parts admit the type, so the whole
                // filter follows ClassType.
                Assert.True(filter.Match(typeof(Log4netTests)));
                Assert.False(filter.Match(typeof(ChatTests)));
                // A Like that leaves the type out rejects it, with or without an Unlike.
                filter.ClassType.Like = "ChatTests";
                filter.ClassType.Unlike = "";
                filter.Layer.Like = "Chatter";
                filter.Application.Like = "LogServer";
                Assert.Equal(new[] { false, false, false },
                    new[] { filter.ClassType.Match(typeof(Log4netTests)), filter.Layer.Match(typeof(Log4netTests)), filter.Application.Match(typeof(Log4netTests)) });
            }
            finally
            {
                // Logging out in finally keeps this test's login from reaching later tests.
                LoginCredentialManager.Logout();
            }
        }
    }
}
