/*
 * Event data for a change to a named variable, holding its name and its value before and after the
 * change, all fixed at construction.
 */
using System;

namespace MelroVan
{
    [Serializable]
    public class VariableDataChangedEventArgs : EventArgs
    {
        private object _oldValue;
        private object _newValue;
        private string _name;

        public VariableDataChangedEventArgs(string name, object oldValue, object newValue)
        {
            _name = name;
            _oldValue = oldValue;
            _newValue = newValue;
        }

        public string Name
        {
            get { return _name; }
        }

        public object OldValue
        {
            get { return _oldValue; }
        }

        public object NewValue
        {
            get { return _newValue; }
        }
    }
}
