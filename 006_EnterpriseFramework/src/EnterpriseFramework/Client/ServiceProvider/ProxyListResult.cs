using Common.DTO;

namespace EnterpriseFramework.Client.ServiceProvider
{
    /// <summary>
    /// One cached service list: its container, the CRC sent with the next call, whether the last
    /// load brought new data, and whether the service failed so that the kept list was used.
    /// </summary>
    public class ProxyListResult
    {
        public ProxyListResult(DTOContainer container, bool refreshed, string crc, long officeId)
        {
            Container = container;
            Refreshed = refreshed;
            CRC = crc;
            OfficeId = officeId;
        }

        public DTOContainer Container { get; private set; }

        public bool Refreshed { get; private set; }

        public string CRC { get; private set; }

        public long OfficeId { get; private set; }

        public bool LoadingServiceFailed { get; set; }
    }
}
