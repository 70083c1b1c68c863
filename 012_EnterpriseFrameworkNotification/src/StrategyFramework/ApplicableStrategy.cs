/*
 * Base class for WCF service types that builds their storage strategy when the service instance is
 * created. It finds the ApplicableStrategyAttribute behavior on the current host, keeps its
 * Parameters as Properties, and instantiates AdapterType with them.
 */
namespace EnterpriseFramework.Notification.StrategyFramework
{
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.ServiceModel;

    /// <summary>
    /// Service base class that creates the strategy configured at the service behavior
    /// </summary>
    /// <typeparam name="INTERFACE">Type of the strategy</typeparam>
    public class ApplicableStrategy<INTERFACE>
    {
        private HybridDictionary _properties;
        private INTERFACE _adapter;

        /// <summary>
        /// Created strategy
        /// </summary>
        public INTERFACE Strategy
        {
            get { return _adapter; }
            set { _adapter = value; }
        }

        /// <summary>
        /// Parameters of the configured behavior
        /// </summary>
        public HybridDictionary Properties
        {
            get { return _properties; }
        }

        public ApplicableStrategy()
        {
            // Uses OperationContext.Current, so instances can only be built inside a WCF
            // operation; without the behavior on the host, Strategy and Properties stay null.
            ServiceHost host = OperationContext.Current.Host as ServiceHost;
            if (host.Description.Behaviors.Contains(typeof(ApplicableStrategyAttribute)))
            {
                ApplicableStrategyAttribute attribute = host.Description.Behaviors.Find<ApplicableStrategyAttribute>();
                _properties = attribute.Parameters;
                if (attribute.AdapterType != null)
                {
                    // Properties is the only constructor argument, so the adapter needs a public
                    // constructor taking one HybridDictionary; a null type raises a fault instead.
                    Strategy = (INTERFACE)Activator.CreateInstance(attribute.AdapterType, new object[] { Properties });
                }
                else throw new FaultException<ConfigurationErrorsException>(new ConfigurationErrorsException("Could not create strategy"));
            }
        }
    }
}
