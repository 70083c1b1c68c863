/*
 * Hosts an in-process item service whose list answers carry a CRC, then checks that ProxyList and
 * NewProxyList refresh only when that CRC changes. Disk copies from earlier runs are deleted
 * first; the service is opened, the list is read, a name is added and the server's CRC dropped to
 * force a refresh; after the host closes, NewProxyList falls back to memory and then to its disk
 * copy. ProxyList has no such fallback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Common;
using Common.DTO;
using Security.Samples;
using EnterpriseFramework.Client.ServiceProvider;
using WcfUtils;
using WcfUtils.MessageCompression;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// One instance serves every call, so a name added to Names by the test is seen by the next
    /// load.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ItemCacheService : IItemCacheService
    {
        public readonly List<string> Names = new List<string> { "a", "b" };

        public ItemContainer LoadItems(string condition)
        {
            // Ids are 1-based by position, for example "a" gets 1 and "b" gets 2.
            return new ItemContainer { ItemDTOLst = Names.Select((n, i) => new ItemDTO { Id = i + 1, Name = n }).ToList() };
        }

        public ItemContainer LoadFirst(string condition)
        {
            return new ItemContainer { ItemDTOLst = LoadItems(condition).ItemDTOLst.Take(1).ToList() };
        }

        public DTOContainer GetListWithCRC(string condition, string CRC, ServiceContext context)
        {
            // The server-side CRC holder receives the loader delegate, the condition and the
            // client's CRC and builds the answer.
            return CRCCacheHolder.Instance.GetWithCRC<ItemContainer>(LoadItems, condition, CRC, context);
        }

        public DTOContainer GetFirstItem(string crc, ServiceContext context)
        {
            // Always called with an empty condition; it goes through the same CRC holder with
            // LoadFirst.
            return CRCCacheHolder.Instance.GetWithCRC<ItemContainer>(LoadFirst, "", crc, context);
        }
    }

    public class ServiceProviderCacheTests
    {
        // The client endpoint of App.config (no name, contract IItemCacheService).
        const string Address = "net.tcp://localhost:47311/ItemCache";

        static ServiceHost Host(ItemCacheService service)
        {
            var host = new ServiceHost(service);
            var endpoint = host.AddServiceEndpoint(typeof(IItemCacheService), new NetTcpBinding(SecurityMode.None), Address);
            // ChannelProvider compresses every call; the service takes compressed calls back.
            endpoint.Behaviors.Add(new CompressorMessageInspector(CompressorHelper.CompressionType.DEFLATE));
            // The endpoint must be fully configured before Open.
            host.Open();
            return host;
        }

        static string[] Names(IEnumerable<ItemDTO> items)
        {
            return items.Select(i => i.Name).ToArray();
        }

        [Fact]
        public void ListsAreKeptByCrcOnDiskAndInMemory()
        {
            // Registers the contract with ProxyListConfiguration before any list is requested.
            ProxyListConfiguration.AddConfig(typeof(IItemCacheService), null, true);
            Func<string, string, DTOContainer> load = (condition, crc) => ServiceProvider.CallWithProxyCache<IItemCacheService, DTOContainer>(condition, crc);
            // The disk key is the contract's full name, the name of the load lambda's method, and
            // _0.
            string newKey = typeof(IItemCacheService).FullName + "_" + load.Method.Name + "_0";
            // Deletes the disk copies of both list kinds so an earlier run cannot supply data.
            foreach (var key in new[] { typeof(IItemCacheService).FullName + "_0", newKey })
                File.Delete(Path.Combine(SerializeHelper.CurrentDir, key + ".srz"));

            var service = new ItemCacheService();
            var host = Host(service);
            try
            {
                Assert.Equal(new[] { "a", "b" }, Names(ProxyList.Instance.GetList<IItemCacheService, ItemDTO>()));
                Assert.True(ProxyList.Instance.IsRefreshedData<IItemCacheService>(""));
                // Same CRC: the service answers nothing and the kept list stands.
                Assert.False(ProxyList.Instance.DoRefreshedData<IItemCacheService>(""));
                Assert.Equal(new[] { "a", "b" }, Names(ProxyList.Instance.GetList<IItemCacheService, ItemDTO>()));

                service.Names.Add("c");
                // Drops the CRC the holder keeps for LoadItems; the next refresh then returns true
                // and carries a.
                CRCCacheHolder.Instance.RemoveCRC<ItemContainer>(service.LoadItems);
                Assert.True(ProxyList.Instance.DoRefreshedData<IItemCacheService>(""));
                Assert.Equal(new[] { "a", "b", "c" }, Names(ProxyList.Instance.GetList<IItemCacheService, ItemDTO>()));
                // Asking by operation name routes to GetFirstItem, which returns only the first
                // item.
                Assert.Equal(new[] { "a" }, Names(ProxyList.Instance.GetList<IItemCacheService, ItemDTO>("GetFirstItem")));

                Assert.Equal(new[] { "a", "b", "c" }, Names(NewProxyList.Instance.GetList<IItemCacheService, ItemDTO>(load)));
                Assert.True(NewProxyList.Instance.IsRefreshedData<IItemCacheService>(load));
            }
            finally
            {
                // Closing here, before the fallback checks, makes every later call fail to reach
                // the service.
                host.Close(TimeSpan.FromSeconds(5));
            }

            // The service is down: the list kept in memory, then the one kept on disk, stands.
            Assert.Equal(3, NewProxyList.Instance.RefreshList<IItemCacheService, ItemDTO>(load).Count);
            // NewProxyList records that loading failed even though it still returned a list.
            Assert.True(NewProxyList.Instance.IsServiceLoadingDataFailed<IItemCacheService>(load));
            string diskCrc = null;
            // Waits up to 10 seconds (100 tries of 100 ms) for the list to reach disk.
            for (int i = 0; i < 100 && SerializeHelper.DeSerialize<DTOContainer>(newKey, out diskCrc) == null; i++)
                Thread.Sleep(100);
            // Removing the in-memory copy forces the next read to come from the disk file.
            Cache.Instance.RemoveItem(newKey);
            Assert.Equal(new[] { "a", "b", "c" }, Names(NewProxyList.Instance.GetList<IItemCacheService, ItemDTO>(load)));
            // A list read back from disk does not count as refreshed.
            Assert.False(NewProxyList.Instance.IsRefreshedData<IItemCacheService>(load));
            // ProxyList keeps no list when its service fails.
            Assert.ThrowsAny<Exception>(() => ProxyList.Instance.RefreshList<IItemCacheService, ItemDTO>());
        }
    }
}
