/*
 * Starts the publisher in its own process against a throwaway folder tree and drives it as a
 * duplex net.tcp client would. StartPublisher edits the config so that every path setting and the
 * endpoint point into that tree and onto a free port. Each process test then waits out the first
 * folder scan, compares client CRCs with the server's listing, pulls zipped files back through the
 * Receiver callback, and ends with StopPublisher. The installer test only inspects
 * ProjectInstaller and starts nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using Common;
using Common.Publisher;
using Common.Zip;
using Server.Publisher;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Runs the publisher as its README command does (mono Server.Publisher.exe console), with a
    /// copy of its App.config pointed at a temporary folder and a free port, and talks to it as a
    /// WCF client on localhost.
    /// </summary>
    public class PublisherTests
    {
        /// <summary>
        /// Callbacks are dispatched on WCF's own threads, not through a synchronization context, so
        /// they can arrive while the test thread is blocked in Completed.Wait.
        /// </summary>
        [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
        class Receiver : IPublisherServiceCallback
        {
            /// <summary>
            /// Keyed by the file name the server sends; a second push of the same name replaces the
            /// earlier bytes.
            /// </summary>
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
            public readonly ManualResetEventSlim Completed = new ManualResetEventSlim();
            public void WriteFile(DownloadFileInfo fileInfo, byte[] zippedStream) { Files[fileInfo.FileName] = zippedStream; }
            /// <summary>
            /// Set once the server has pushed every requested file, which is what the download test
            /// waits on.
            /// </summary>
            public void DownloadCompleted() { Completed.Set(); }
        }

        /// <summary>
        /// Uses the project's CRC helper, so the client dictionary holds checksums computed the
        /// same way the server's comparison does.
        /// </summary>
        static string Crc(byte[] data)
        {
            return CRCHelper.Claculate(new MemoryStream(data));
        }

        static Process StartPublisher(string root, out int port)
        {
            // CreateDirectory also creates root, so the process tests need not create it first.
            var home = Directory.CreateDirectory(Path.Combine(root, "bin")).FullName;
            port = Hosted.FreePort();
            var address = "net.tcp://localhost:" + port + "/PublisherService";
            string started;
            return Hosted.Start(home, "Server.Publisher.exe", config =>
            {
                // Each appSettings key ending in Path gets a folder under root named after the
                // key, for example SourcePublishPath becomes root/SourcePublishPath, which is the
                // folder the first test fills.
                foreach (var setting in config.Root.Element("appSettings").Elements())
                    if (setting.Attribute("key").Value.EndsWith("Path"))
                        setting.Attribute("value").Value = Path.Combine(root, setting.Attribute("key").Value);
                // Single throws unless the config has exactly one endpoint, so a change to the
                // endpoint list shows up here first.
                config.Descendants("endpoint").Single().Attribute("address").Value = address;
            }, out started);
        }

        /// <summary>
        /// Stops the publisher as Enter does, and checks that it ends cleanly.
        /// </summary>
        static void StopPublisher(Process process, string root)
        {
            // The process must stop and exit with code 0; root is deleted only after both checks
            // pass.
            Assert.True(Hosted.Stop(process));
            Assert.Equal(0, process.ExitCode);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Retries only the OutOfServiceException fault, up to 100 times with 100 ms sleeps (about
        /// 10 seconds); on the 101st fault the filter is false and the fault propagates, and any
        /// other exception propagates at once.
        /// </summary>
        static List<ChangeFileResult> WaitForScan(IPublisherService publisher, Dictionary<string, string> client)
        {
            for (int i = 0; ; i++)
            {
                try { return publisher.GetDownloadableFilesNames(client); }
                catch (FaultException<OutOfServiceException>) when (i < 100) { Thread.Sleep(100); }
            }
        }

        [Fact]
        public void ServesChangedFilesZippedAndFollowsTheFolder()
        {
            // A fresh GUID folder keeps parallel or leftover runs from sharing files.
            var root = Path.Combine(Path.GetTempPath(), "publisher-" + Guid.NewGuid().ToString("N"));
            var publish = Directory.CreateDirectory(Path.Combine(root, "SourcePublishPath")).FullName;
            Directory.CreateDirectory(Path.Combine(publish, "lib"));
            Directory.CreateDirectory(Path.Combine(root, "ClickOnePath"));
            File.WriteAllText(Path.Combine(root, "ClickOnePath", "setup.exe"), "setup");
            File.WriteAllText(Path.Combine(publish, "same.txt"), "same");
            File.WriteAllText(Path.Combine(publish, "old.txt"), "server version");
            File.WriteAllText(Path.Combine(publish, "lib", "new.dll"), "only on server");
            // The .pdb is never listed: the listing holds exactly four entries, none of them
            // app.pdb.
            File.WriteAllText(Path.Combine(publish, "app.pdb"), "never published");
            int port;
            var process = StartPublisher(root, out port);
            try
            {
                var receiver = new Receiver();
                // 1 << 24 is 16,777,216 bytes, room for the zipped file pushes that arrive as
                // callback messages.
                var factory = new DuplexChannelFactory<IPublisherService>(new InstanceContext(receiver),
                    new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 1 << 24, SendTimeout = TimeSpan.FromSeconds(20) },
                    "net.tcp://localhost:" + port + "/PublisherService");
                var publisher = factory.CreateChannel();
                publisher.Ping();
                // setup.exe lives in ClickOnePath, not in the publish folder, so it appears only
                // here and never in the file listing.
                Assert.Equal(new[] { "setup.exe" }, publisher.GetClickOnesApplication().Select(Path.GetFileName));

                var sep = Path.DirectorySeparatorChar;
                // Keys carry a leading directory separator, the same form the server uses in its
                // results.
                var client = new Dictionary<string, string>
                {
                    { sep + "same.txt", Crc(System.Text.Encoding.UTF8.GetBytes("same")) },
                    { sep + "old.txt", Crc(System.Text.Encoding.UTF8.GetBytes("client version")) },
                    { sep + "gone.txt", "00000000" },
                };
                // Four entries: the three names the client sent plus lib/new.dll, which exists
                // only on the server; same.txt matches its CRC, old.txt differs, and gone.txt is
                // missing on the server.
                var result = WaitForScan(publisher, client).ToDictionary(r => r.FileName);
                Assert.Equal(4, result.Count);
                Assert.True(result[sep + "same.txt"].ExistsOnServer && !result[sep + "same.txt"].Changed);
                Assert.True(result[sep + "old.txt"].ExistsOnServer && result[sep + "old.txt"].Changed);
                Assert.False(result[sep + "gone.txt"].ExistsOnServer);
                Assert.True(result[sep + "lib" + sep + "new.dll"].Changed);

                // Results come back only through the callback, so the test waits on Completed
                // before reading Files.
                publisher.GetLastDownloadableStream(new List<string> { sep + "old.txt", sep + "lib" + sep + "new.dll" });
                Assert.True(receiver.Completed.Wait(10000));
                // Each pushed file is zipped; extracting old.txt must give back the server's
                // content.
                Assert.Equal("server version", System.Text.Encoding.UTF8.GetString(ZipHelper.Extract<byte[]>(receiver.Files[sep + "old.txt"])));
                Assert.Equal(2, receiver.Files.Count);

                // Adds, edits and deletes files after the first scan to check that the server
                // follows the folder.
                File.WriteAllText(Path.Combine(publish, "added.txt"), "added");
                File.WriteAllText(Path.Combine(publish, "same.txt"), "edited");
                File.Delete(Path.Combine(publish, "old.txt"));
                // Polls up to 100 times at 100 ms until all three changes show up; the asserts
                // after the loop report which change never arrived.
                for (int i = 0; i < 100; i++)
                {
                    result = publisher.GetDownloadableFilesNames(client).ToDictionary(r => r.FileName);
                    if (result.ContainsKey(sep + "added.txt") && result[sep + "same.txt"].Changed && !result[sep + "old.txt"].ExistsOnServer)
                        break;
                    Thread.Sleep(100);
                }
                Assert.True(result.ContainsKey(sep + "added.txt"));
                Assert.True(result[sep + "same.txt"].Changed);
                // old.txt is still listed because the client named it, but now as absent on the
                // server.
                Assert.False(result[sep + "old.txt"].ExistsOnServer);
                ((IClientChannel)publisher).Abort();
            }
            finally
            {
                // Runs even when an assert fails, so no publisher process or temp folder is left
                // behind.
                StopPublisher(process, root);
            }
        }

        [Fact]
        public void ListingFaultsUntilTheFirstScanEnds()
        {
            // No SourcePublishPath folder: the first scan never ends.
            var root = Path.Combine(Path.GetTempPath(), "publisher-" + Guid.NewGuid().ToString("N"));
            int port;
            var process = StartPublisher(root, out port);
            try
            {
                var publisher = new DuplexChannelFactory<IPublisherService>(new InstanceContext(new Receiver()),
                    new NetTcpBinding(SecurityMode.None) { SendTimeout = TimeSpan.FromSeconds(5) },
                    "net.tcp://localhost:" + port + "/PublisherService").CreateChannel();
                // With no publish folder the scan never finishes, so the listing keeps faulting
                // with OutOfServiceException.
                var fault = Assert.Throws<FaultException<OutOfServiceException>>(() => publisher.GetDownloadableFilesNames(new Dictionary<string, string>()));
                // The fault detail must carry exactly this fixed text.
                Assert.Equal("سرویس در حال بارگذاری می باشد . لطفا چند لحظه دیگر مجددا تلاش نمایید", fault.Detail.Message);
                // A declared fault leaves the channel usable, so Ping still answers while the
                // listing is refused.
                publisher.Ping();
                ((IClientChannel)publisher).Abort();
            }
            finally
            {
                StopPublisher(process, root);
            }
        }

        [Fact]
        public void InstallerTakesNameAndDependenciesFromConfig()
        {
            var service = new ProjectInstaller().Installers.OfType<ServiceInstaller>().Single();
            Assert.Equal("Rendanix_PublisherService", service.ServiceName);
            // Both null and an empty array count as having no service dependencies.
            Assert.True(service.ServicesDependedOn == null || service.ServicesDependedOn.Length == 0);
        }
    }
}
