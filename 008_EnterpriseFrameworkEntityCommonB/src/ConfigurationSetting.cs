/*
 * Process-wide settings reached through the static Instance. GetBoolData, GetData, SystemTitle,
 * SystemDefaultLanguage and HasCurrencyUnit read appSettings on every access. LanguageType,
 * AuthenticationMode, SystemName and CompanyName are plain in-memory values that callers set.
 * DescriptionHelper reads LanguageType to pick caption rows, so changing it changes the captions
 * returned afterwards. The static path properties build folders under the application base
 * directory.
 */
using System;
using System.Configuration;
using System.IO;

namespace EnterpriseFramework.Entity.Common.Base
{
    public class ConfigurationSetting
    {
        AuthenticationMode _authenticationMode;

        public static string ApplicationRootPath { get { return string.Format(@"{0}\\", AppDomain.CurrentDomain.BaseDirectory); } }
        public static string FormXMLPath { get { return Path.Combine(ApplicationRootPath, @"Forms_XML\"); } }
        public static string ReportPath { get { return Path.Combine(ApplicationRootPath, @"Reports\"); } }

        private ConfigurationSetting() { }

        /// <summary>
        /// A missing or blank setting counts as false. Any other text must be "true" or "false"
        /// (case ignored), or bool.Parse throws FormatException.
        /// </summary>
        public bool GetBoolData(string name)
        {
            string res = ConfigurationManager.AppSettings[name];
            if (string.IsNullOrWhiteSpace(res)) res = "false";
            return bool.Parse(res);
        }
        public string GetData(string name)
        {
            string res = ConfigurationManager.AppSettings[name];
            return res;
        }

        public string SystemTitle
        {
            get
            {
                string res = ConfigurationManager.AppSettings["SystemTitle"];
                return res;
            }
        }

        public LanguageType SystemDefaultLanguage
        {
            get
            {
                LanguageType result;
                // When the setting is missing or is not a LanguageType name or number, TryParse
                // leaves result at 0, which no LanguageType member names.
                Enum.TryParse(ConfigurationManager.AppSettings["DefaultLanguage"], out result);
                return result;
            }
        }
        public bool HasCurrencyUnit
        {
            get
            {
                bool result = false;
                // Missing or unparsable text yields false.
                bool.TryParse(ConfigurationManager.AppSettings["HasCurrencyUnit"], out result);
                return result;
            }
        }

        /// <summary>
        /// Starts at 0, which is not a named language, until a caller sets it; DescriptionHelper
        /// then falls back to its default language id.
        /// </summary>
        LanguageType _languageType { get; set; }
        public LanguageType LanguageType
        {
            get { return _languageType; }
            set
            {
                _languageType = value;
            }
        }

        public static ConfigurationSetting Instance = new ConfigurationSetting();

        public AuthenticationMode AuthenticationMode
        {
            get
            {
                return _authenticationMode;
            }

            set
            {
                _authenticationMode = value;
            }
        }

        public string SystemName { get; set; }

        public string CompanyName { get; set; }
    }

    public enum AuthenticationMode
    {
        Rendanix, Windows
    }
}
