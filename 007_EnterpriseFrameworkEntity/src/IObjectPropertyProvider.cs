using System;
using System.Collections;


namespace EnterpriseFramework.Entity
{
    /// <summary>
    /// Provided the interface to read/write an entity's property value 
    /// </summary>
    public interface IObjectPropertyProvider
    {
        /// <summary>
        /// The entity 
        /// </summary>
        Object Target { get; }
        /// <summary>
        /// A collection of property to be read/written
        /// </summary>
        Hashtable Properties { get; }
        /// <summary>
        /// Write the value of the specified property
        /// </summary>
        /// <param name="property">The property of a particular entity </param>
        /// <param name="value">The value to be write</param>
        void WriteValue(Property property, Object value);
        /// <summary>
        /// Read the value of the specified property
        /// </summary>
        /// <param name="property">The property of a particular entity </param>
        Object ReadValue(Property property);
    }

}
