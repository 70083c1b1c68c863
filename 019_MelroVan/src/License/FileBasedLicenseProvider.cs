/*
 * Supplies the license text by reading a file whose location comes either from an appSettings key
 * or from the current directory. ReadLicense resolves the path once and caches it in a static
 * field shared by all instances and threads. It then reads the whole file and wraps any read
 * failure in LicenseInitializationException. getPath relies on UserLicense.UseConfig and
 * ConfigKeyName having been set on the calling thread by UserLicense.Initialize.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Security;
using System.Collections.Specialized;

namespace MelroVan.License
{
    /// <summary>
    /// A standard license provider which reading license from specified file
    /// </summary>
    public class FileBasedLicenseProvider : ILicenseProvider
    {
        /// <summary>
        /// Resolved on the first ReadLicense and never recomputed, so later changes to UseConfig or
        /// to the configured key do not move it.
        /// </summary>
        static string _licensePath = null;

        #region ILicenseProvider Members

        public string ReadLicense()
        {
            if (_licensePath == null) _licensePath = getPath();
            try
            {
                return File.ReadAllText(_licensePath);
            }
            catch (System.Exception ex)
            {
                throw new LicenseInitializationException("License load error.", ex);
            }
        }

        #endregion

        /// <summary>
        /// get the path which point to the license file
        /// </summary>
        /// <returns></returns>
        private static string getPath()
        {
            string res = null;
            ConfigFileManager configMgr = new ConfigFileManager();
            // UseConfig is thread-static, so this reads the value that Initialize set on the
            // current thread, and false if it was never set there.
            if (UserLicense.UseConfig)
            {
                if (!configMgr.HasConfigFile)
                    throw new LicenseInitializationException("Could not find application configuration file.");

                NameValueCollection settings = configMgr.AppSettings;
                if (!configMgr.IsConfigSectionSet)
                    throw new LicenseInitializationException("The key to read the license path from appSettings in application configuration file is not set.");

                // The key is looked up before Get so that a missing key and an empty value produce
                // different messages.
                if (Array.IndexOf(settings.AllKeys, configMgr.UserSectionName) == -1)
                    throw new LicenseInitializationException(String.Format("Could not find the section named '{0}' in appSettings configuration file.", configMgr.UserSectionName));
                
                res = settings.Get(configMgr.UserSectionName);
                if(res == null || res.Trim() == String.Empty)
                    throw new LicenseInitializationException(String.Format("Key name '{0}' in appSettings configuration file can not has null or empty value as the license path.", configMgr.UserSectionName));
            }
            else
            {
                // Without configuration the current directory is used; being a directory, it gets
                // the license file name appended by GetResolvedPath.
                res = Environment.CurrentDirectory;
            }
            return configMgr.GetResolvedPath(res);
        }
    }
}
