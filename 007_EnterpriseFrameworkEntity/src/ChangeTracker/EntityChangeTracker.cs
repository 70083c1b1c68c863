using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    /// <summary>
    /// The class for tracking the changes of input objects
    /// </summary>
    public class EntityChangeTracker
    {
        /// <summary>
        /// Keyed by object reference; each tracked instance owns one PropertyChangeRecorder holding
        /// a value history per marked property.
        /// </summary>
        private Hashtable _changeRecorderDictionary = new Hashtable();
        /// <summary>
        /// Track all the the changes of property in the input entities
        /// </summary>
        /// <param name="entities">Entities whom property to be tracked</param>
        public void TrackAll(Object[] entities)
        {
            // Each entity is read through its own type's property list.
            foreach (object item in entities)
            {
                Track(item,item.GetType());
            }
        }
        /// <summary>
        /// Track the changes of property in the input entity
        /// </summary>
        /// <param name="entity">Entity whom property to be tracked</param>
        public void Track(Object entity,Type entityType)
        {
            // Any failure while building the recorder is swallowed; the entity then stays
            // untracked and later calls on it throw EntityChangeTrackerException.
            try
            {
                // Tracking an already tracked entity replaces its recorder, which restarts every
                // history from the current values.
                if (_changeRecorderDictionary.ContainsKey(entity))
                    _changeRecorderDictionary[entity] = new PropertyChangeRecorder(ObjectPropertyProviderFactory.Create(entity,entityType));
                else
                     _changeRecorderDictionary.Add(entity, new PropertyChangeRecorder(ObjectPropertyProviderFactory.Create(entity, entityType)));
            }
            catch(Exception)
            {

            }
        }
        /// <summary>
        /// Get the IObjectPropertyProvider
        /// </summary>
        /// <param name="obj">object of interest</param>
        /// <returns></returns>
        public IObjectPropertyProvider GetPropertyProvider(Object obj)
        {
            if (!_changeRecorderDictionary.ContainsKey(obj))
                throw new EntityChangeTrackerException("The object has not been registered to be tracked");
            return ((PropertyChangeRecorder)_changeRecorderDictionary[obj]).PropertyProvider;
        }
        /// <summary>
        /// Get the property change recorder
        /// </summary>
        /// <param name="obj">The instance that the recorder will associate with</param>
        /// <returns></returns>
        private PropertyChangeRecorder GetRecorder(Object obj)
        {
            if (!_changeRecorderDictionary.ContainsKey(obj))
                throw new EntityChangeTrackerException("The object has not been registered to be tracked");
            return (PropertyChangeRecorder)_changeRecorderDictionary[obj];
        }
        /// <summary>
        /// Check if the current object has been changed 
        /// </summary>
        /// <param name="oldValue">One value</param>
        /// <param name="currentValue">Other value</param>
        /// <returns></returns>
        private bool IsChanged(Object oldValue, Object currentValue)
        {
            // Two nulls count as unchanged; otherwise the old value's Equals decides, so reference
            // types without value equality compare by identity.
            if (oldValue == null)
            {
                if (currentValue == null)
                    return false;
                return true;
            }
            bool isequal = oldValue.Equals(currentValue);
            return !isequal;
        }

        /// <summary>
        /// Returns the marked properties of a tracked object in Hashtable order, which is not
        /// declaration order.
        /// </summary>
        public Property[] GetProperty(Object obj)
        {
            PropertyChangeRecorder recorder = GetRecorder(obj);
            return recorder.PropertyProvider.Properties.Values.Cast<Property>().ToArray();
        }
        /// <summary>
        /// Accepts the changes of the specified property.
        /// After invoking this method, the specified property will no longer be in the dirty state 
        /// </summary>
        /// <param name="obj">Object instance that associate with the property</param>
        /// <param name="propertyName">The name of the property to be accepted</param>
        public void AcceptChanges(Object obj, string propertyName)
        {
            // Clearing first and then updating leaves a single entry holding the current value, so
            // the property reports Unchanged afterwards.
            PropertyChangeRecorder recorder = GetRecorder(obj);
            recorder.ClearHistory(propertyName);
            UpdateObject(obj, propertyName);
        }
        public void AcceptChanges(Object obj)
        {
            PropertyChangeRecorder recorder = GetRecorder(obj);
            foreach (Property po in recorder.PropertyProvider.Properties.Values)
            {
                AcceptChanges(obj, po.Name);
            }
        }
        /// <summary>
        /// Rejects all the changes of the object
        /// </summary>
        /// <param name="obj">Object to be rejected</param>
        public void RejectChanges(Object obj)
        {
            PropertyChangeRecorder recorder = GetRecorder(obj);
            foreach (Property po in recorder.PropertyProvider.Properties.Values)
            {
                RejectChanges(obj,po.Name);
            }
        }
        /// <summary>
        /// Reject the changes of the specified property
        /// After invoking this method, the specified property will no longer be in the dirty state 
        /// </summary>
        /// <param name="obj">Object instance that associate with the property</param>
        /// <param name="propertyName">The name of the property to be rejected</param>
        public void RejectChanges(Object obj, string propertyName)
        {
            // The first history entry is the baseline captured when tracking began or when changes
            // were last accepted.
            PropertyChangeRecorder recorder = GetRecorder(obj);

            Property prop = recorder.FindProperty(propertyName);
            Object currentValue = recorder.PropertyProvider.ReadValue(prop);
            PropertyHistoryItem[] hisys = recorder.GetChangeHistory(propertyName);
            if (hisys.Length != 0)
            {
                recorder.ClearHistory(propertyName);
                SetPropertyValue(obj, propertyName, hisys[0].Value);
            }
        }
        /// <summary>
        /// Clear the change history of the specified object,which means the specified object is no longer dirty
        /// </summary>
        /// <param name="obj">Object to accept change</param>
        public void ClearHistory(Object obj)
        {
            PropertyChangeRecorder recorder = GetRecorder(obj);
            foreach (Property po in recorder.PropertyProvider.Properties.Values)
            {
                recorder.ClearHistory(po.Name);
            }
        }
        /// <summary>
        /// Clear the change history of the specified property,which means the specified property is no longer dirty
        /// </summary>
        /// <param name="obj">Object instance that associate with the property</param>
        /// <param name="propertyName">The name of the property to clear the change histroy</param>
        public void ClearHistory(Object obj, string propertyName)
        {
            PropertyChangeRecorder recorder = GetRecorder(obj);
            recorder.ClearHistory(propertyName);
        }
        /// <summary>
        /// Get the state of the specified property
        /// </summary>
        /// <param name="obj">Object that holds the specified property</param>
        /// <param name="propertyName">The name of the property</param>
        /// <returns></returns>
        public PropertyValueState GetPropertyState(Object obj, string propertyName)
        {
            // A property is Dirty only when the current value differs from the entry just before
            // the latest one; a history of 0 or 1 entries is Unchanged.
            PropertyChangeRecorder recorder = GetRecorder(obj);
            Property prop = recorder.FindProperty(propertyName);
            Object currentValue = recorder.PropertyProvider.ReadValue(prop);
            PropertyHistoryItem[] hisys = recorder.GetChangeHistory(propertyName);
            if (hisys.Length < 2)
                return PropertyValueState.Unchanged;
            // Example: history [5, 7] with current 7 compares 5 to 7 and reports Dirty.
            if (IsChanged(hisys[hisys.Length - 2].Value, currentValue))
                return PropertyValueState.Dirty;
            return PropertyValueState.Unchanged;
        }
        /// <summary>
        /// Get all the changes history of the specified object
        /// </summary>
        /// <param name="obj">Object instance</param>
        /// <returns></returns>
        public ValueChangeState[] GetChangeHistory(Object obj)
        {
            List<ValueChangeState> vcsList = new List<ValueChangeState>();
            PropertyChangeRecorder recorder = GetRecorder(obj);
            Property[] props = recorder.PropertyProvider.Properties.Values.Cast<Property>().ToArray();
            foreach (Property prop in props)
            {
                var name = prop.Name;
                // The value is read by reflection on the object here, not through the recorder's
                // property provider.
                var value = Property.ReadPropertyInfo(obj, name, true).GetValue(obj, null);
                PropertyHistoryItem[] hisys = recorder.GetChangeHistory(name);
                if (hisys.Length != 0 && IsChanged(hisys[0].Value, value))
                {
                    foreach (var item in hisys)
                    {
                        vcsList.Add(new ValueChangeState() { CurrentValue = value, HistoryValue = item.Value, PropertyName = name, DateTime = item.DateTime });
                    }
                }
            }
            // Each returned item pairs one history entry with the current value; nothing is
            // returned for a property whose check finds no change.
            return vcsList.ToArray();
        }
        /// <summary>
        /// Get all the changes history of the specified object
        /// </summary>
        /// <param name="obj">Object instance</param>
        /// <param name="propertyName">Property name</param>
        /// <returns></returns>
        public ValueChangeState[] GetChangeHistory(Object obj, string propertyName)
        {
            List<ValueChangeState> vcsList = new List<ValueChangeState>();
            PropertyChangeRecorder recorder = GetRecorder(obj);
            Property prop = recorder.FindProperty(propertyName);
            Object currentValue = recorder.PropertyProvider.ReadValue(prop);
            PropertyHistoryItem[] hisys = recorder.GetChangeHistory(propertyName);
            if (hisys.Length != 0 && IsChanged(hisys[0].Value, currentValue))
            {
                foreach (var item in hisys)
                {
                    vcsList.Add(new ValueChangeState() { CurrentValue = currentValue, HistoryValue = item.Value, PropertyName = propertyName, DateTime = item.DateTime });
                }
            }
            return vcsList.ToArray();
        }
        /// <summary>
        /// Update all the property current value of the specified object
        /// </summary>
        /// <param name="obj">Object to be updated so it holds the newest value</param>
        public void UpdateObject(Object obj)
        {
            // Appends the current value only when it differs from the latest recorded one, so
            // repeated calls with no edit never grow the history.
            PropertyChangeRecorder recorder = GetRecorder(obj);
            foreach (Property prop in recorder.PropertyProvider.Properties.Values)
            {
                var name = prop.Name;
                Object currentValue = GetPropertyProvider(obj).ReadValue(prop);
                if (IsChanged(recorder.GetLatestValue(name), currentValue))
                {
                    recorder.AddValue(name, currentValue);
                }
            }
        }
        /// <summary>
        /// Update the specified property current value 
        /// </summary>
        /// <param name="obj">Object to be updated so it holds the newest value</param>
        /// <param name="propertyName">The name of the property to be updated</param>
        public void UpdateObject(object obj, string propertyName)
        {
            PropertyChangeRecorder recorder = GetRecorder(obj);
            Property prop = recorder.FindProperty(propertyName);
            Object currentValue = recorder.PropertyProvider.ReadValue(prop);
            PropertyHistoryItem[] hisys = recorder.GetChangeHistory(propertyName);
            // An empty history, left by ClearHistory, always receives the current value as its new
            // baseline.
            if (hisys.Length == 0 || IsChanged(hisys[hisys.Length - 1].Value, currentValue))
            {
                recorder.AddValue(propertyName, currentValue);
            }
        }
        /// <summary>
        /// Get the property old value(the property value before changed)
        /// </summary>
        /// <param name="obj">Object that holds the specified property</param>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="oldValue">The value to be returned</param>
        /// <returns></returns>
        public bool TryGetOldValue(object obj, string propertyName, out object oldValue)
        {
            oldValue = null;
            PropertyChangeRecorder recorder = GetRecorder(obj);
            Property prop = recorder.FindProperty(propertyName);
            Object currentValue = recorder.PropertyProvider.ReadValue(prop);
            PropertyHistoryItem[] hisys = recorder.GetChangeHistory(propertyName);
            // Needs a previous entry; the old value is reported only while the current value still
            // differs from it.
            if (hisys.Length < 2)
                return false;
            object _old = hisys[hisys.Length - 2].Value;
            if (IsChanged(_old, currentValue))
            {
                oldValue = _old;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Change the property value
        /// </summary>
        /// <param name="entity">Object that holds the property</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="value">Value to be used to replace the property's current value</param>
        internal void SetPropertyValue(Object entity, string propertyName, Object value)
        {
            // Names that are not marked for tracking are ignored without error.
            PropertyChangeRecorder recorder = GetRecorder(entity);
            Property prop = recorder.FindProperty(propertyName);
            if (prop == null)
                return;
            recorder.PropertyProvider.WriteValue(prop, value);
            // Writing through the provider and then updating keeps the history's last entry equal
            // to what was actually stored on the entity.
            UpdateObject(entity, propertyName);
        }
    }
}
