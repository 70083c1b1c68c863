/*
 * Exposes a named, typed Property as a PropertyDescriptor for BindableDTO instances, so data
 * binding reads and writes go through the object's extender provider by property name instead of a
 * CLR property. Reads return null and writes are dropped when no extender or provider is attached,
 * and reset and serialization are not offered.
 */
using System;
using System.ComponentModel;

namespace EnterpriseFramework.Entity.SmartCommon
{
    internal class EntityPropertyDescriptor : PropertyDescriptor
    {
        private string _name;
        private Type _type;
        private Property property;

        /// <summary>
        /// The base receives a null attribute array; name and type are copied from the Property at
        /// construction.
        /// </summary>
        internal EntityPropertyDescriptor(Property property)
            : base(property.Name, null)
        {
            _type = property.Type;
            _name = property.Name;
            this.property = property;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(BindableDTO); }
        }

        /// <summary>
        /// The value is looked up by name through ReadValue on the component's extender provider.
        /// </summary>
        public override object GetValue(object component)
        {
            BindableDTO listObject = component as BindableDTO;
            
            if (listObject.Extender != null && listObject.Extender.ExtenderProvider != null)
                return listObject.Extender.ExtenderProvider.ReadValue(property.Name);
            else
                return null;
        }

        /// <summary>
        /// Reported as writable even when the wrapped Property has CanWrite false.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        
        public override Type PropertyType
        {
            get
            {
                return _type;
            }
        }
        
        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Without an extender and provider the assignment is silently ignored.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            BindableDTO listObject = component as BindableDTO;

            if (listObject.Extender != null && listObject.Extender.ExtenderProvider != null)
                listObject.Extender.ExtenderProvider.WriteValue(property.Name, value);
        }
        
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
