/*
 * Service behavior that does nothing in the WCF pipeline and serves only as a carrier.
 * Configuration (ApplicableStrategyBehaviorElement) or code puts the adapter type and its
 * parameters here. ApplicableStrategy later finds the behavior by type among the host's behaviors
 * and reads both values.
 */
namespace EnterpriseFramework.Notification.StrategyFramework
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// Behavior holding the Custom Adapter Type
    /// </summary>
    internal class ApplicableStrategyAttribute : Attribute, IEndpointBehavior, IServiceBehavior
    {
        private HybridDictionary _parameters;
        private Type _adapterType;

        /// <summary>
        /// Starts with an empty dictionary, so the Name, Param1 and Param2 setters have somewhere
        /// to add their values.
        /// </summary>
        public ApplicableStrategyAttribute() { _parameters = new HybridDictionary(); }

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="adapterType">Type of the adapter</param>
        /// <param name="parameters">Parameters of the adapter</param>
        public ApplicableStrategyAttribute(Type adapterType, HybridDictionary parameters)
        {
            this._adapterType = adapterType;
            // The configuration element passes its dictionary of unrecognized attributes here, and
            // this object keeps that same reference without copying it.
            this._parameters = parameters;
        }

        /// <summary>
        /// 'name' is the key that SubscriptionRepositoryManager requires to name its shared
        /// in-memory store; a missing or blank value makes that constructor fault.
        /// </summary>
        public string Name
        {
            get { return Parameters["name"] as string; }
            // The setters call Add, so setting a key that is already present throws
            // ArgumentException rather than replacing the value.
            set { Parameters.Add("name", value); }
        }

        public Type AdapterType
        {
            get { return _adapterType; }
            set { _adapterType = value; }
        }

        public string Param1
        {
            get { return Parameters["param1"] as string; }
            set { Parameters.Add("param1", value); }
        }

        public string Param2
        {
            get { return Parameters["param2"] as string; }
            set {  Parameters.Add("param2", value); }
        }

        public HybridDictionary Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        #region ------ For Behavior ------

        /// <summary>
        /// Every behavior method is empty; the type adds nothing to dispatch, validation or
        /// bindings.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase serviceHostBase) {}

        public void AddBindingParameters(ServiceDescription description, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters) { }

        public void Validate(ServiceDescription description, ServiceHostBase serviceHostBase) { }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher) { }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior) { }

        public void Validate(ServiceEndpoint serviceEndpoint) { }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters) { }

        #endregion
    }
}
