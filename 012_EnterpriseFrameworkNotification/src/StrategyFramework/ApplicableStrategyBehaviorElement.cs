/*
 * Configuration element that turns a behavior entry into an ApplicableStrategyAttribute. The
 * required 'type' attribute names the adapter class, and every other attribute or child element is
 * collected as an adapter parameter. CreateBehavior resolves the type name and hands the collected
 * parameters to the new attribute, where ApplicableStrategy reads both.
 */
namespace EnterpriseFramework.Notification.StrategyFramework
{
    using System;
    using System.Collections.Specialized;
    using System.ServiceModel.Configuration;
    using System.Configuration;
    using System.Xml;

    /// <summary>
    /// ExtensionElement to define the Custom Adapter Type
    /// </summary>
    internal class ApplicableStrategyBehaviorElement : BehaviorExtensionElement
    {
        /*defaul namespace*/
        private const string DefaultNamespace = "EnterpriseFramework.Notification.Repository";

        #region ------ For Behavior ------

        public ApplicableStrategyBehaviorElement() { }

        [ConfigurationProperty("type", IsRequired = true)]
        public string AdapterTypeName
        {
            get { return (string)base["type"]; }
            set { base["type"] = value; }
        }

        protected override object CreateBehavior()
        {
            string typeName = (string)base["type"];
            // Type.GetType here neither throws nor ignores case; a blank name skips straight to
            // the namespaced lookup.
            Type type = (typeName != null && typeName.Trim().Length > 0) ? Type.GetType(typeName, false, false) : null;
            // Falls back to the default namespace for short names: type='MyAdapter' first tries
            // 'MyAdapter', then 'EnterpriseFramework.Notification.Repository.MyAdapter'. If both
            // fail, the attribute gets a null type and ApplicableStrategy faults later.
            if (type == null) type = Type.GetType(ApplicableStrategyBehaviorElement.DefaultNamespace + "." + typeName, false, false);
            ApplicableStrategyAttribute attribute = new ApplicableStrategyAttribute(type, _unrecognizedAttributesOrElements);
            return attribute;
        }

        public override void CopyFrom(ServiceModelExtensionElement from)
        {
            base.CopyFrom(from);
            ApplicableStrategyBehaviorElement behavior = (ApplicableStrategyBehaviorElement)from;
            this.AdapterTypeName = behavior.AdapterTypeName;
            // Shares the source's parameter dictionary instead of copying it, so both elements see
            // the same entries.
            this._unrecognizedAttributesOrElements = behavior._unrecognizedAttributesOrElements;
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get {
                    ConfigurationPropertyCollection properties = new ConfigurationPropertyCollection();
                    properties.Add(new ConfigurationProperty("type", typeof(string), ""));
                    return properties;
            }
        }

        public override Type BehaviorType
        {
            get { return typeof(ApplicableStrategyAttribute); }
        }
        #endregion
        
        /// <summary>
        /// Case-insensitive, so 'Name' and 'name' land on the same key that
        /// SubscriptionRepositoryManager reads; a second entry with such a key makes Add throw.
        /// </summary>
        private HybridDictionary _unrecognizedAttributesOrElements = new HybridDictionary(true);

        /// <summary>
        /// Collects the unrecognized attributes as adapter parameters
        /// </summary>
        /// <param name="name">Name of the attribute</param>
        /// <param name="value">Value of the attribute</param>
        /// <returns>Always true</returns>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Returning true marks the attribute as handled, so configuration loading does not
            // reject it.
            _unrecognizedAttributesOrElements.Add(name, value);
            return true;
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            XmlDocument document = new XmlDocument();
            document.Load(reader);
            // A child element is stored as its root XmlElement, so adapters get XML rather than a
            // string under that key.
            _unrecognizedAttributesOrElements.Add(elementName, document.DocumentElement);
            return true;
        }
    }
}
