namespace EnterpriseFramework.Notification.Repository
{
    using EnterpriseFramework.Notification.Elements;
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Threading;
    using System.Xml;

    /// <summary>
    /// Base for storage adapters. All managers created with the same storage name in one AppDomain
    /// share a single IndexedMemory.
    /// </summary>
    public abstract class SubscriptionRepositoryManager
    {
        /*
         * PRESERVE FIELDS
         */
        private HybridDictionary _properties;

        public abstract IRepositoryAccess RepositoryAccess { get; }

        public IIndexedMemoryContext Context { get { return _memLink; } }

        private IndexedMemory _memLink = null;

        private string _storageAdapterName = string.Empty;

        /// <summary>
        /// Collects the shared properties and attaches the storage memory
        /// </summary>
        /// <param name="config">Shared Properties</param>
        protected SubscriptionRepositoryManager(HybridDictionary config)
        {
            //-----------------------------------
            // Collect Shared Properties
            //-----------------------------------
            this._properties = config;
            
            //--Get Custom Adapter Type Name
            _storageAdapterName = (string)Properties["name"];
            // The storage name is required because it is the key of the shared memory in the
            // AppDomain.
            if (_storageAdapterName == null || _storageAdapterName.Trim().Length == 0)
            {
                throw new FaultException("Missing name of the storage");              
            }

            ///--------------------------------------------------------------
            /// There is a problem with the configuration file due to it
            /// create different AppDomains causing the CreationMemory be
            /// be initialized & assigned one per initialization
            /// --------------------------------------------------------------

            //----------------------------------------------
            // Create PersistenceMemory if it's null
            //----------------------------------------------
            AppDomain domain = AppDomain.CurrentDomain;
            // Double-checked creation: the slot is read, then read again under the lock, so racing
            // constructors create only one memory per name.
            _memLink = domain.GetData(_storageAdapterName) as IndexedMemory;
            if (_memLink == null)
            {
                lock (domain.FriendlyName)
                {
                    _memLink = domain.GetData(_storageAdapterName) as IndexedMemory;
                    if (_memLink == null)
                    {
                        _memLink = new IndexedMemory();
                        // Stored under the storage name so that later managers in this domain
                        // reuse it.
                        domain.SetData(_storageAdapterName, _memLink);
                    }
                }
            }
        }

        protected HybridDictionary Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// PersistenceMemory Implementation
        /// </summary>
        private class IndexedMemory : /*Preserve Storage Access for the PersistenceMemory*/
                                    IIndexedMemoryContext, /*Implementation for Correlation Collection*/
                                    IWatcherCollection
        {
            /// <summary>
            /// One lock guards both tables. _keywordsLink maps "topic&amp;&amp;id" to the id, and
            /// _dataLink maps the id to its watcher. The collection methods take no lock
            /// themselves; callers take it through this context.
            /// </summary>
            private ReaderWriterLock _lock = new ReaderWriterLock();

            /*
             * Preserve Keywords
             */
            private Hashtable _keywordsLink = new Hashtable();

            /*
             * Preserve Subscription Data
             */
            private Hashtable _dataLink = new Hashtable();

            #region ------ ISimulationDatabase ------
            /// <summary>
            /// Erase all data
            /// </summary>
            public void ClearAll()
            {
                // Clears both tables without taking the lock.
                _keywordsLink.Clear();
                _dataLink.Clear();
            }

            /// <summary>
            /// Create the keyword of the resource descriptor
            /// </summary>
            /// <param name="rd">Resource descriptor</param>
            /// <returns>Keyword made of topic and subscription identifier</returns>
            private string CreateKeyword(ResourceDescriptor rd)
            {
                // The keyword is the topic, "&&" and the subscription id, e.g. topic "news" gives
                // "news&&" followed by the id. A null topic gives "&&" followed by the id.
                return string.Format("{0}&&{1}", rd.Topic, rd.SubscriptionId);
            }

            /// <summary>
            /// SimulationDatabase Methods for LOCK by Reading ONLY
            /// </summary>
            /// <param name="timeout"></param>
            public void AcquireReaderLock(TimeSpan timeout) { _lock.AcquireReaderLock(timeout); }

            /// <summary>
            /// SimulationDatabase Methods for UNLOCK Reading ONLY
            /// </summary>
            public void ReleaseReaderLock() { _lock.ReleaseReaderLock(); }

            /// <summary>
            /// SimulationDatabase Methods for Locking by Writing & Reading
            /// </summary>
            /// <param name="timeout"></param>
            public void AcquireWriterLock(TimeSpan timeout) { _lock.AcquireWriterLock(timeout); }

            /// <summary>
            /// SimulationDatabase Methods for Unlocking
            /// </summary>
            public void ReleaseWriterLock() { _lock.ReleaseWriterLock(); }
            #endregion

            #region ------ IWatcherCollection Implementation ------

            /// <summary>
            /// List all subscriptions by topic
            /// </summary>
            /// <param name="topic">Topic or "*" for all</param>
            /// <returns>Matching watchers</returns>
            IList<ResourceDescriptorWatcher> IWatcherCollection.List(string topic)
            {
                List<ResourceDescriptorWatcher> subscriptions = new List<ResourceDescriptorWatcher>();
                foreach (string keyword in _keywordsLink.Keys)
                {
                    //-- Get Identifier of the Subscription  by Keyword
                    int index = keyword.IndexOf("&&");
                    if (index == -1) index = topic.Length;
                    // The topic is the text before the first "&&", compared ignoring case; "*"
                    // lists every watcher.
                    if ((topic == "*") || (string.Compare(keyword.Substring(0, index), topic, true, CultureInfo.InvariantCulture) == 0))
                    {
                        /// Collect Subscription Manager
                        ResourceDescriptorWatcher watcher = _dataLink[(UniqueId)_keywordsLink[keyword]] as ResourceDescriptorWatcher;
                        subscriptions.Add(watcher);
                    }
                }

                return subscriptions;
            }

            /// <summary>
            /// Add a new Subscription
            /// </summary>
            /// <param name="resource">Watcher to add</param>
            void IWatcherCollection.Add(ResourceDescriptorWatcher resource)
            {
                //-- Create Keyword
                string keyword = CreateKeyword(resource.ResourceDescriptor);
                if(keyword != null)
                {
                    //-- Note: To Skip Invalid Uri because System.Uri do not implement IComparable
                    if (_keywordsLink.Contains(keyword))
                    {
                        // A second subscription with the same topic and id is rejected before
                        // either table changes.
                        throw new FaultException(string.Format("The topic-key '{0}' already exist in the storage.", keyword), 
                            FaultCode.CreateSenderFaultCode("InvalidMessage", "http://schemas.xmlsoap.org/ws/2004/08/eventing"));
                    }
                    //-- Add Associated Keyword
                    _keywordsLink[keyword] = resource.ResourceDescriptor.SubscriptionId;
                }
                //-- Add Subscription
                _dataLink[resource.ResourceDescriptor.SubscriptionId] = resource;
            }

            /// <summary>
            /// Get Number of available Items
            /// </summary>
            int IWatcherCollection.Count
            {
                // Counts keywords, one per stored watcher.
                get { return _keywordsLink.Count; }
            }

            /// <summary>
            /// Remove  a Subscription
            /// </summary>
            /// <param name="id">Identifier of the subscription</param>
            /// <returns>The removed watcher</returns>
            ResourceDescriptorWatcher IWatcherCollection.Remove(UniqueId id)
            {
                ///------------------------------------------------------
                /// Validate...collected an IDictionary Implementation
                /// to apply Contains(object) instead this one.
                /// ------------------------------------------------------
                if (!_dataLink.Contains(id))
                {
                    // An unknown id returns null rather than throwing.
                    return null;
                }

                ResourceDescriptorWatcher watcher = _dataLink[id] as ResourceDescriptorWatcher;

                //-- Clear Subscription Manager and Keyword in case that
                //-- the topic was included in the subscription
                string keyword = CreateKeyword(watcher.ResourceDescriptor);
                // The keyword is rebuilt from the stored descriptor, so removal relies on its
                // Topic and SubscriptionId being unchanged since Add.
                _keywordsLink.Remove(keyword);
                _dataLink.Remove(id);
                return watcher;
            }

            /// <summary>
            /// Find Watcher By Subscription Id
            /// </summary>
            /// <param name="id">Identifier of the subscription</param>
            /// <returns>The watcher or null</returns>
            ResourceDescriptorWatcher IWatcherCollection.Find(UniqueId id)
            {
                // Lookups rely on UniqueId equality by value. An unknown id returns null.
                if (_dataLink.Contains(id)) return _dataLink[id] as ResourceDescriptorWatcher;
                else return null;
            }

            /// <summary>
            /// Get Wather Collection Implementation
            /// </summary>
            public IWatcherCollection Watchers { get { return this; } }
            #endregion
        }
    }
}
