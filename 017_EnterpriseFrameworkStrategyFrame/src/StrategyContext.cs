/*
 * Names a configuration section and a default namespace for type lookup, and reads that section as
 * a Hashtable.
 */
using System.Configuration;
using System.Collections;

namespace EnterpriseFramework.StrategyFramework
{
    public class StrategyContext
    {
        public StrategyContext(string defaultNamespace, string strategyName)
        {
            this.DefaultNamespace = defaultNamespace;
            this.StrategyName = strategyName;
        }

        public string DefaultNamespace { get; internal set; }
        public string StrategyName { get; internal set; }

        public System.Collections.Hashtable GetValueTable()
        {
            // Refreshing first makes each call re-read the section from the configuration file; a
            // missing section and one that is not a Hashtable both end in StrategyException.
            ConfigurationManager.RefreshSection(StrategyName);
            Hashtable t = ConfigurationManager.GetSection(StrategyName) as Hashtable;
            if (t == null)
                throw new StrategyException(string.Format("Could not find configuration section named '{0}'",StrategyName));

            return t;
        }
    }


}
