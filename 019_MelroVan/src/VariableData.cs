/*
 * Pairs a value with a Type. The one-argument constructor takes the type from the value's runtime
 * type and refuses null. The two-argument constructor accepts a null value but needs an explicit
 * type. The parameterless constructor leaves both unset, so IsEmpty is true.
 */
using System;

namespace MelroVan
{
    [Serializable]
    public class VariableData
    {
        private object _value;
        private Type _type;

        public VariableData(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            _value = value;
            if (value != null)
            {
                _type = value.GetType();
            }
        }

        public VariableData(object value, Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            _value = value;
            _type = type;
        }

        public VariableData()
        {
        }

        public bool IsEmpty
        {
            get { return _type == null && _value == null; }
        }

        public object Value
        {
            get { return _value; }
            // The Value and Type setters do not check each other, so the stored type can stop
            // matching the value.
            set { _value = value; }
        }

        public Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public override string ToString()
        {
            if (_value != null)
                return _value.ToString();
            else
                return "(null)";
        }

        public bool IsValueNull
        {
            get
            {
                return _value == null;
            }
        }

        public bool IsTypeNull
        {
            get
            {
                return _type == null;
            }
        }
    }
}
