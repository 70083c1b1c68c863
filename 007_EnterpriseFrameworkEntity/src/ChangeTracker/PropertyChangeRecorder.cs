using System;
using System.Collections;
using System.Linq;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    /// <summary>
    /// Record the changes of the properties in a particular object
    /// <remarks>This class should not be instantiated by developer</remarks>
    /// </summary>
    public class PropertyChangeRecorder
    {
        private IObjectPropertyProvider _objPropertyProvider;
        /// <summary>
        /// The property provider of the registered entity
        /// </summary>
        internal IObjectPropertyProvider PropertyProvider
        {
            get { return _objPropertyProvider; }
        }
        
        // Record property change histroy
        private Hashtable _list = new Hashtable();
        /// <summary>
        /// Seeds every marked property's history with one entry holding its value at construction;
        /// this becomes the baseline used by RejectChanges.
        /// </summary>
        internal PropertyChangeRecorder(IObjectPropertyProvider provider)
        {
            _objPropertyProvider = provider;
            foreach (Property p in _objPropertyProvider.Properties.Values)
            {
                PropertyHistoryContainer h = new PropertyHistoryContainer(provider.Target, p.Name);
                h.Add(CreatePropertyHistoryItem(_objPropertyProvider.ReadValue(p)));
                _list.Add(h.PropertyName, h);
            }
        }
        /// <summary>
        /// Get the instance of target entity
        /// </summary>
        internal Object TargetObject
        {
            get { return _objPropertyProvider.Target; }
        }
        /// <summary>
        /// Find the property
        /// </summary>
        /// <param name="name">Property name</param>
        /// <returns></returns>
        internal Property FindProperty(string name)
        {
            return _objPropertyProvider.Properties[name] as Property;
        }

        private PropertyHistoryItem CreatePropertyHistoryItem(Object value)
        {
            return new PropertyHistoryItem() { Value = value };
        }
        /// <summary>
        /// Get the latest property value of the specified property
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <returns></returns>
        internal Object GetLatestValue(string propertyName)
        {
            PropertyHistoryContainer pc = FindPropertyHistory(propertyName);
            // Assumes a non-empty history; calling this after ClearHistory with nothing added
            // since throws.
            return pc.ValueHistories[pc.ValueHistories.Count - 1].Value;
        }
        /// <summary>
        /// Push the new value to value collection ,which means the property got changed
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <param name="value">The current value of the specified property</param>
        internal void AddValue(string propertyName, Object value)
        {
            PropertyHistoryContainer pc = FindPropertyHistory(propertyName);
            pc.ValueHistories.Add(CreatePropertyHistoryItem(value));

        }
        /// <summary>
        /// Get the entire changes history of the specified property
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <returns></returns>
        internal PropertyHistoryItem[] GetChangeHistory(string propertyName)
        {
            PropertyHistoryContainer pc = FindPropertyHistory(propertyName);
            // Returns a copy, so callers cannot change the stored history through the array.
            return pc.ValueHistories.ToArray();
        }
        /// <summary>
        /// Clear the entire changes history of the specified property
        /// </summary>
        /// <param name="propertyName">Property name</param>
        internal void ClearHistory(string propertyName)
        {
            PropertyHistoryContainer pc = FindPropertyHistory(propertyName);
            pc.ValueHistories.Clear();
        }
        private PropertyHistoryContainer FindPropertyHistory(string propertyName)
        {
            return _list[propertyName] as PropertyHistoryContainer;
        }

    }
}
