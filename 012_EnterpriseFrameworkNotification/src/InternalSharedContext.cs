namespace EnterpriseFramework.Notification
{
    using System.Collections.Specialized;
    using EnterpriseFramework.Notification.Repository;

    /// <summary>
    /// Summary description for InternalSharedContext
    /// </summary>
    public abstract class InternalSharedContext
    {
        /// <summary>
        /// Service Repository 
        /// </summary>
        private SubscriptionRepositoryManager _repository;

        /// <summary>
        /// Shared Properties
        /// </summary>
        private HybridDictionary _properties;

        /// <summary>
        /// Consturctor for Getting Shared Properties
        /// </summary>
        /// <param name="context">Context to share the properties from</param>
        public InternalSharedContext(InternalSharedContext context) : this(context._repository, context._properties) { }

        /// <summary>
        /// Constuctor for Initialize Shared Properties
        /// </summary>
        /// <param name="repository">Service Repository</param>
        /// <param name="property">Shared Properties</param>
        protected InternalSharedContext(SubscriptionRepositoryManager repository, HybridDictionary property)
        {
            // The copy constructor passes on these same two references, not copies, so
            // MessageSender and the processor that creates it use one repository and one
            // properties dictionary. Changes to the dictionary are seen by both.
            this._repository = repository;
            this._properties = property;
        }

        /// <summary>
        /// Service Repository
        /// </summary>
        protected SubscriptionRepositoryManager Repository
        {
            get { return _repository; }
        }

        /// <summary>
        /// Shareed Properties
        /// </summary>
        protected HybridDictionary Properties
        {
            get { return _properties; }
        } 
    }
}
