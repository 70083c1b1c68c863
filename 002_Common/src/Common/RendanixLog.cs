/*
 * Reads the "rendanixLog" configuration section, which holds one enabled flag for each of debug,
 * error, fatal, info and warn. Each read goes through Configuartion and falls back to a fresh
 * section when the config has none. Because every enabled flag defaults to true, only an explicit
 * enabled="false" turns a level off.
 */
using System.Configuration;

namespace Common
{
    /// <summary>
    /// The "rendanixLog" section of the program's config: the levels LogHandler writes. A level
    /// the config doesn't name, or a config without the section, is on.
    /// </summary>
    public class RendanixLog : ConfigurationSection
    {
        public static RendanixLog Configuartion
        {
            // A missing section, or one of another type, yields a new instance whose levels all
            // report their defaults.
            get { return ConfigurationManager.GetSection("rendanixLog") as RendanixLog ?? new RendanixLog(); }
        }

        [ConfigurationProperty("logLevels")]
        public LogLevelsElement LogLevels
        {
            // An absent logLevels element still comes back as a default element, so callers can
            // read Debug, Error and so on without null checks.
            get { return (LogLevelsElement)this["logLevels"]; }
        }
    }

    public class LogLevelsElement : ConfigurationElement
    {
        [ConfigurationProperty("debug")]
        public LogLevelElement Debug { get { return (LogLevelElement)this["debug"]; } }

        [ConfigurationProperty("error")]
        public LogLevelElement Error { get { return (LogLevelElement)this["error"]; } }

        [ConfigurationProperty("fatal")]
        public LogLevelElement Fatal { get { return (LogLevelElement)this["fatal"]; } }

        [ConfigurationProperty("info")]
        public LogLevelElement Info { get { return (LogLevelElement)this["info"]; } }

        [ConfigurationProperty("warn")]
        public LogLevelElement Warn { get { return (LogLevelElement)this["warn"]; } }
    }

    public class LogLevelElement : ConfigurationElement
    {
        /// <summary>
        /// The default applies both when the attribute is left out and when the whole level element
        /// is left out.
        /// </summary>
        [ConfigurationProperty("enabled", DefaultValue = true)]
        public bool Enabled { get { return (bool)this["enabled"]; } }
    }
}
