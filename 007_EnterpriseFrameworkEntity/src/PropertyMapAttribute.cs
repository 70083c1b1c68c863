using System;

namespace EnterpriseFramework.Entity
{
    public class PropertyMapAttribute : Attribute
    {
        /// <summary>
        /// Usable only inside this assembly; it leaves Property null.
        /// </summary>
        internal PropertyMapAttribute() { }

        public PropertyMapAttribute(string name)
        {
            Property = name;
        }

        /// <summary>
        /// The name of the entity property to be mapped with this
        /// property.
        /// </summary>
        public string Property { get; set; }
    }
}
