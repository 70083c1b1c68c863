/*
 * Keeps one property provider at a time: Register replaces it and raises ExtenderAdded, Unregister
 * sets it to null and raises ExtenderRemoved.
 */
using System;

namespace EnterpriseFramework.Entity.Synchronization
{
    class BindableEntityExtender : IObjectPropertyExtender
    {
        IObjectPropertyProvider _provider;
        System.Collections.ObjectModel.ReadOnlyCollection<EnterpriseFramework.Entity.ChangeTracker.TrackableProperty> _readOnlyTrackable;
        internal event EventHandler ExtenderAdded;
        
        internal event EventHandler ExtenderRemoved;

        public void Register(IObjectPropertyProvider provider)
        {
            _provider = provider;
            // The null check skips raising the event when nothing has subscribed.
            if (ExtenderAdded != null)
                ExtenderAdded(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns null before Register and after Unregister.
        /// </summary>
        public IObjectPropertyProvider ExtenderProvider
        {
            get
            {
                return _provider;
            }
        }

        public void Unregister()
        { 
            _provider = null;
            if (ExtenderRemoved != null)
                ExtenderRemoved(this, EventArgs.Empty);
        }
    }
}
