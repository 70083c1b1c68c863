using System;
using System.Collections.Generic;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    /// <summary>
    /// Holds the value history of one property
    /// </summary>
    internal class PropertyHistoryContainer
    {
        private Object _source;
        private string _propertyName;
        public string PropertyName
        {
            get { return _propertyName; }
        }
        private List<PropertyHistoryItem> _list=new List<PropertyHistoryItem>();
        internal PropertyHistoryContainer(Object source, string name)
        {
            _propertyName=name;
            _source = source;
        }
        internal List<PropertyHistoryItem> ValueHistories
        {
            get { return _list; }
        }
        public void Add(PropertyHistoryItem p)
        {
            _list.Add(p);
        }
    }
    /// <summary>
    /// Stamps the local time at creation, which is when a value was recorded, not when the entity
    /// was edited.
    /// </summary>
    internal class PropertyHistoryItem
    {
        private DateTime _date;
        public PropertyHistoryItem()
        {
            _date = DateTime.Now;
        }
        /// <summary>
        /// Get or set the value change
        /// </summary>
        internal  Object Value
        {
            get;
            set;
        }
        /// <summary>
        /// Get the date time that the change accord
        /// </summary>
        internal DateTime DateTime
        {
            get{return _date;}
        }
    }
}
