/*
 * Holds a list of property names for the projection policy, ignoring duplicates and rejecting null
 * or empty names. The internal Added event fires only when a new name is stored. ProjectorPolicy
 * uses that event to stop bypassing the list, and nothing in this class turns the bypass back on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EnterpriseFramework.Entity.Projection
{
    public sealed class ListPolicy
    {
        IList<string> _list = new List<string>();

        internal ListPolicy()
        {
        }

        /// <summary>
        /// Contains runs first, so a null or empty name already throws there, and a duplicate
        /// returns without raising Added.
        /// </summary>
        public void Add(string property)
        {
            if (Contains(property))
                return;
            if (string.IsNullOrEmpty(property))
                throw new ArgumentNullException("property");
            _list.Add(property);
            if (this.Added != null)
                Added(this, EventArgs.Empty);
        }

        public void Remove(string property)
        {
            if (string.IsNullOrEmpty(property))
                throw new ArgumentNullException("property");
            _list.Remove(property);
        }

        public void AddRange(string[] properties)
        {
            if (properties == null)
                throw new ArgumentNullException("properties");
            foreach (var property in properties)
                Add(property);
        }

        public bool Contains(string property)
        {
            if (string.IsNullOrEmpty(property))
                throw new ArgumentNullException("property");
            return _list.Contains(property);
        }

        public void Clear()
        {
            _list.Clear();
        }

        /// <summary>
        /// The read-only wrapper is over the live list, so later adds and removes show through it.
        /// </summary>
        public ReadOnlyCollection<string> List
        {
            get { return new ReadOnlyCollection<string>(_list); }
        }

        public void RemoveRange(string[] properties)
        {
            if (properties == null)
                throw new ArgumentNullException("properties");
            foreach (var property in properties)
                Remove(property);
        }

        internal event EventHandler Added;
    }
}
