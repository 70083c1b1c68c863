/*
 * Passes a property name and its current value to event handlers, which may replace the value
 * shown. DisplayingValue starts equal to CurrentValue. Any assignment to it, even with the same
 * value, sets IsChanged to true, and nothing here resets it.
 */
namespace EnterpriseFramework.Entity.Synchronization
{
    using System;

    public class PropertyReadingValueEventArgs : EventArgs
    {
        private bool _changed;
        private object _displaying;

        public PropertyReadingValueEventArgs(string name, object currentValue)
        {
            this.PropertyName = name;
            this.CurrentValue = currentValue;
            this._displaying = currentValue;
        }

        public object CurrentValue { get; private set; }

        public object DisplayingValue
        {
            get
            {
                return this._displaying;
            }
            set
            {
                this._changed = true;
                this._displaying = value;
            }
        }

        public bool IsChanged
        {
            get
            {
                return this._changed;
            }
        }

        public string PropertyName { get; private set; }
    }
}
