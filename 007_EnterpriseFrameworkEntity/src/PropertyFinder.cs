/*
 * Finds the readable public properties of an object that carry a given attribute type, including
 * inherited attributes, and pairs each attribute instance with its PropertyInfo. ListProperty
 * turns those pairs into Property descriptors through Property.CreateProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Reflection;

namespace EnterpriseFramework.Entity
{
    internal class FoundProperty
    {
        public System.Attribute Attribute { get; set; }
        public PropertyInfo PropertyInfo { get; set; }
        /// <summary>
        /// Builds a new Property from PropertyInfo on each read.
        /// </summary>
        public Property Property { get { return Property.CreateProperty(PropertyInfo); } } 
    }

    internal class PropertyFinder
    {
        #region Properties

        /// <summary>
        /// This method will list all properties defined
        /// for a given object with a given Property implementation
        /// (based on the Attribute type given).
        /// </summary>
        internal Property[] ListProperty(Type attribute, object obj, Type entityType)
        {
            FoundProperty[] properties = ListFoundProperty(attribute, obj,entityType);

            ArrayList list = new ArrayList();

            for (int i = 0; i < properties.Length; i++)
            {
                list.Add(Property.CreateProperty(properties[i].PropertyInfo));
            }
            return list.ToArray(typeof(Property)) as Property[];
        }

        internal FoundProperty[] ListFoundProperty(Type attribute, object obj, Type sourceType)
        {
            List<FoundProperty> list = new List<FoundProperty>();
            // The filter fills list as a side effect of hasAttribute, and ToList forces the query
            // to run; the selected properties themselves are not used.
            List<PropertyInfo> toPopulate = (from p in obj.GetType().GetProperties()
                                            where p.CanRead && (hasAttribute(attribute, p, list))
                                            select p).ToList();

            return list.ToArray();
        }

        /// <summary>
        /// Same test as the FoundProperty overload but collects only the attribute instances.
        /// </summary>
        private bool hasAttribute(Type attribute, PropertyInfo p, IList<Attribute> l)
        {
            // One FoundProperty is added per matching attribute instance, so a property carrying
            // the attribute twice appears twice, and ListProperty then returns two Property
            // entries for it.
            object[] customAttributes = p.GetCustomAttributes(attribute, true);
            if (customAttributes.Length > 0)
            {
                foreach (object fl in customAttributes)
                    l.Add(fl as Attribute);
            }
            return customAttributes.Length > 0;
        }

        private bool hasAttribute(Type attribute, PropertyInfo p, IList<FoundProperty> l)
        {
            object[] customAttributes = p.GetCustomAttributes(attribute, true);
            if (customAttributes.Length > 0)
            {
                foreach (object fl in customAttributes)
                    l.Add(new FoundProperty { Attribute = fl as Attribute, PropertyInfo = p });
            }
            return customAttributes.Length > 0;
        }
        #endregion
    }
}
