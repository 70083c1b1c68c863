/*
 * Exposes a field through the component model's PropertyDescriptor API, so code that works with
 * properties can read and write it. Reads and writes go straight to the wrapped FieldInfo, and
 * writes then raise ValueChanged. FilterCache pairs a filtered descriptor collection with the
 * attribute array used to filter it, and IsValid tells whether a new filter matches that array.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common
{
    public class FieldPropertyDescriptor : PropertyDescriptor
    {
        #region Variables

        /// <summary>
        /// The wrapped field. Equality, hashing, type information and value access all come from
        /// it.
        /// </summary>
        private FieldInfo _field;

        #endregion

        #region Constructors

        /// <summary>
        /// A null field throws at field.Name before anything is stored. The base receives the
        /// field's attributes, including inherited ones.
        /// </summary>
        public FieldPropertyDescriptor(FieldInfo field)
            : base(field.Name, (Attribute[])field.GetCustomAttributes(typeof(Attribute), true))
        {
            _field = field;
        }

        #endregion

        public FieldInfo Field
        {
            get
            {
                return _field;
            }
        }

        #region PropertyDescriptor Overrides
        /// <summary>
        /// Two descriptors are equal only when they wrap equal FieldInfo objects, which keeps this
        /// consistent with GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            FieldPropertyDescriptor other = obj as FieldPropertyDescriptor;

            return other != null && other._field.Equals(_field);
        }

        public override int GetHashCode()
        {
            return _field.GetHashCode();
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reset does nothing, and CanResetValue returns false, so callers never attempt it.
        /// </summary>
        public override void ResetValue(object component)
        {
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Always true, so serializers treat every field value as worth writing.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override Type ComponentType
        {
            get
            {
                return _field.DeclaringType;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return _field.FieldType;
            }
        }

        public override object GetValue(object component)
        {
            return _field.GetValue(component);
        }

        /// <summary>
        /// The write happens before the notification, so ValueChanged handlers read the new value.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            _field.SetValue(component, value);
            OnValueChanged(component, EventArgs.Empty);
        }
        #endregion
    }

    /// <summary>
    /// Remembers the attributes that FilteredProperties was built from.
    /// </summary>
    internal class FilterCache
    {
        public Attribute[] Attributes;
        public PropertyDescriptorCollection FilteredProperties;

        /// <summary>
        /// True only when both arrays are non-null, have the same length, and match element by
        /// element in the same order. For example, {A,B} against {B,A} fails unless A matches B and
        /// B matches A.
        /// </summary>
        public bool IsValid(Attribute[] other)
        {
            if (other == null || Attributes == null)
            {
                return false;
            }

            if (Attributes.Length != other.Length)
            {
                return false;
            }

            for (int i = 0; i < other.Length; i++)
            {
                if (Attributes[i].Match(other[i]) == false)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
