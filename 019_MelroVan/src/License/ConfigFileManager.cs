/*
 * Works out where the license file lives, for both web and desktop hosts. It takes the appSettings
 * key name from UserLicense.ConfigKeyName and picks web or desktop configuration depending on
 * whether an HttpContext is active. It then turns a configured path into a file path: web paths go
 * through Server.MapPath, and a path naming an existing directory gets the license file name
 * appended.
 */
using System.Configuration;
using System.Collections.Specialized;
using System.IO;

namespace MelroVan.License
{
    /// <summary>
    /// Manage Configuration File At Runtime (For Debug As Library)
    /// </summary>
    class ConfigFileManager
    {
        #region member
        /// <summary>
        /// GetResolvedPath appends this name when the resolved path is a directory.
        /// </summary>
        internal const string LIC_FILENAME = "melrovan.license.lic";
        #endregion

        internal ConfigFileManager()
        {
        }

        #region helper propterties
        internal string UserSectionName
        {
            get
            {
                return UserLicense.ConfigKeyName; 
            }
        }

        internal bool IsConfigSectionSet
        {
            get
            {
                // Null when Initialize was called without a section name, or on a thread where it
                // was never set, because ConfigKeyName is thread-static.
                if (UserSectionName == null)
                    return false;
                return true;
            }
        }

        internal bool IsWeb
        {
            get
            {
                return System.Web.HttpContext.Current != null;
            }
        }

        internal bool HasConfigFile
        {
            get
            {
                // In a web context nothing is checked and a configuration file is assumed to be
                // present.
                if (IsWeb == false)
                    return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).HasFile;
                else
                    return true;
            }
        }
                
        internal NameValueCollection AppSettings
        {
            get
            {
                if (IsWeb)
                    return System.Web.Configuration.WebConfigurationManager.AppSettings;
                else
                    return ConfigurationManager.AppSettings;
            }
        }
        #endregion

        internal string GetResolvedPath(string path)
        {
            string res = path;
            //if in web, then use the Server.MapPath method
            if (IsWeb) res = System.Web.HttpContext.Current.Server.MapPath(path);
            // A directory d becomes d\melrovan.license.lic; a path to a file, or to nothing that
            // exists, is returned unchanged.
            if (Directory.Exists(res)) res = res + @"\" + ConfigFileManager.LIC_FILENAME;
            return res;
        }
    }
}
