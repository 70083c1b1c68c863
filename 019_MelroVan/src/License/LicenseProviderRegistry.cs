using System;
using System.Collections.Generic;
using System.Reflection;

namespace MelroVan.License
{
    /// <summary>
    /// An repository that saving all library available for confirm which license provider should be used
    /// </summary>
    public class LicenseProviderRegistry
    {
        /// <summary>
        /// One provider per assembly; not synchronized, so concurrent registration needs outside
        /// locking.
        /// </summary>
        private IDictionary<Assembly, ILicenseProvider> _dic = new Dictionary<Assembly, ILicenseProvider>();

        /// <summary>
        /// Register an license provide instance
        /// </summary>
        /// <param name="asm">the assembly instance associated with the license provider</param>
        /// <param name="provider">an license provider</param>
        /// <returns></returns>
        public bool Register(Assembly asm, ILicenseProvider provider)
        {
            if (asm == null) throw new ArgumentNullException("asm");
            if (provider == null) throw new ArgumentNullException("provider");
            if (Exists(asm)) return false;
            _dic.Add(asm, provider);
            return true;
        }

        /// <summary>
        /// Remove an registed license provider
        /// </summary>
        /// <param name="asm"></param>
        /// <returns></returns>
        public bool Remove(Assembly asm)
        {
            if (!Exists(asm)) return false;
            _dic.Remove(asm);
            return true;
        }

        /// <summary>
        /// Get an license provider for the specified assembly
        /// </summary>
        /// <param name="asm"></param>
        /// <returns></returns>
        public ILicenseProvider GetProvider(Assembly asm)
        {
            if (asm == null) throw new ArgumentNullException("asm");
            if (!Exists(asm)) return null;
            return _dic[asm];
        }

        /// <summary>
        /// Test an assembly is registed or not
        /// </summary>
        /// <param name="asm"></param>
        /// <returns></returns>
        public bool Exists(Assembly asm)
        {
            if (asm == null) throw new ArgumentNullException("asm");
            return _dic.ContainsKey(asm);
        }
    }
}
