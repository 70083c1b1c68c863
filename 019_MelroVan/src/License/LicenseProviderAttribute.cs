/*
 * Marks an assembly with the license provider type that LicenseValidator should create for it. The
 * constructor checks the type at once by creating a throwaway instance and testing it for
 * ILicenseProvider. Any failure there, including a missing default constructor, a null type or the
 * not-a-provider case itself, is rethrown as a single MelroVanException naming the type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;

namespace MelroVan.License
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class LicenseProviderAttribute : Attribute
    {
        private Type _provider;
        /// <summary>
        /// LicenseProviderAttribute Constructor
        /// </summary>
        /// <param name="provider"></param>
        public LicenseProviderAttribute(Type provider)
        {
            try
            {
                if (!(Activator.CreateInstance(provider) is ILicenseProvider))
                    throw new MelroVanException("The provider does not implement ILicenseProvider");
            }
            catch
            {
                throw new MelroVanException(string.Format(
                    "type {0} is not a valid license provider. The license provider must have a default constructor and must implement interface ILicenseProvider",
                    provider));
            }
            _provider = provider;
        }

        public Type ProviderType
        {
            get { return _provider; }
        }
    }
}
