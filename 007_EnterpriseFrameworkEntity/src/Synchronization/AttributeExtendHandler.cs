/*
 * Holds properties registered at run time together with their values, exposing them through the
 * IObjectPropertyProvider read and write calls. RegisterAttribute stores each new Property in a
 * list and in a name-keyed Hashtable, and its value in a dictionary, and Key reads the value of
 * the property whose name equals KeyName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EnterpriseFramework.Entity.Synchronization
{
    public class AttributeExtendHandler : IObjectPropertyProvider
    {
        private Hashtable _properties = new Hashtable();
        private IDictionary<string, object> _dic=new Dictionary<string,object>();
        private List<Property> listExtendedProp = new List<Property>();
        public object Target
        {
            get { return this; }
        }
        public string KeyName { set; get; }
        public object Key
        { 
            get {
                return ReadValue(AllProperty.Where(itm => itm.Name == (KeyName)).FirstOrDefault());
            }
        }
        public Hashtable Properties
        {
            get
            {
                return _properties;
            }
        }
        public List<Property> AllProperty
        {
            get
            {
                return listExtendedProp;
            }
        }
        public void RegisterAttribute(string attrName, Type attrType, object attrValue)
        {
            Property prop = Property.CreateProperty(attrName, true, true, attrType);
            listExtendedProp.Add(prop);
            // Registering a name twice throws from Hashtable.Add.
            _properties.Add(attrName,prop);
            _dic.Add(attrName, attrValue);
        }
        public void WriteValue(Property property, Object value)
        {
            _dic[property.Name] = value;
        }

        public Object ReadValue(Property property)
        {
            // Throws KeyNotFoundException for a name that was never registered or written, whereas
            // WriteValue adds a missing name.
            return _dic[property.Name];
        }

    }
}
