using System;
using System.IO;
using MelroVan.Security;

namespace MelroVan.License
{
    /// <summary>
    /// Helper Class For Indicate User Feature Permissions
    /// </summary>
    public static class UserLicense
    {
        /// <summary>
        /// Thread-static, so each thread must call Initialize before license paths are resolved on
        /// it.
        /// </summary>
        [ThreadStatic]
        /// <summary>
        /// FileBasedLicenseProvider Uses this member to map to the config file
        /// </summary>
        internal static string ConfigKeyName;

        /// <summary>
        /// Defaults to false on threads that never called Initialize, which selects the current
        /// directory.
        /// </summary>
        [ThreadStatic]
        /// <summary>
        /// Check whether to use config file or not
        /// </summary>
        internal static bool UseConfig;

        /// <summary>
        /// Registry for all registed license provider
        /// </summary>
        private static LicenseProviderRegistry _reg;

        /// <summary>
        /// Both key creation methods always throw in this edition.
        /// </summary>
        public static string CreateMachineID()
        {
            throw new NotSupportedException("Express edition does not support this feature");
        }

        public static string CreateAssemblyKey(string asmPath)
        {
            throw new NotSupportedException("Express edition does not support this feature");
        }

        /// <summary>
        /// Initialize License File When Initialization Configurating By Code
        /// </summary>
        public static void Initialize()
        {
            UseConfig = false;
            InitializeLicense();
        }

        /// <summary>
        /// Initialize License File When Initialization Configurating By Config String
        /// </summary>
        /// <param name="licenseConfigSection"></param>
        public static void Initialize(string licenseConfigSection)
        {
            UseConfig = true;
            ConfigKeyName = licenseConfigSection;
            InitializeLicense();
        }

        /// <summary>
        /// License Provider Registry instance
        /// </summary>
        public static LicenseProviderRegistry LicenseProviderRegistry
        {
            get { return UserLicense._reg; }
            private set { UserLicense._reg = value; }
        }

        /// <summary>
        /// static contructor
        /// </summary>
        static UserLicense()
        {
            // Created once per AppDomain, so providers registered on one thread are seen by all
            // threads.
            LicenseProviderRegistry = new LicenseProviderRegistry();
        }

        private static void InitializeLicense()
        {
            MarshalByRefBase ma = new MarshalByRefBase();
        }
    }
}
