using MelroVan.License;
using System.Security.Permissions;

namespace MelroVan
{
    /// <summary>
    /// Base for objects used by reference across app domains. Without a lease, remote proxies never
    /// expire while the domain lives.
    /// </summary>
    [LicensedLibrary(SecurityAction.Demand)]
    public class MarshalByRefBase : System.MarshalByRefObject
    {
        public MarshalByRefBase()
        {
        }

        /// <summary>
        /// Override InitializeLifeTime service, returning null to indicate an
        /// infinite lifetime.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
