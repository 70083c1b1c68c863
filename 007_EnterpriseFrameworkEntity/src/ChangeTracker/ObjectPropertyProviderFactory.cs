using System;
using System.Collections;
using System.Collections.Generic;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    /// <summary>
    /// Objects that implement IObjectPropertyProvider serve as their own provider; any other object
    /// gets a reflection-based one.
    /// </summary>
    internal static class ObjectPropertyProviderFactory
    {
        public static IObjectPropertyProvider Create(Object obj,Type entityType)
        {
            if (obj is IObjectPropertyProvider)
                return (IObjectPropertyProvider)obj;
            return new NormalObjectPropertyProvioder(obj,entityType);
        }
        /// <summary>
        /// The IObjectPropertyProvider for generic objects
        /// </summary>
        class NormalObjectPropertyProvioder : IObjectPropertyProvider
        {
            /// <summary>
            /// Static cache of marked properties per entity type, shared by all providers; it is
            /// filled under a lock on its SyncRoot.
            /// </summary>
            private static Hashtable loadedProperties = new Hashtable();
            private Object _entity;
            private Hashtable _properties;
            public NormalObjectPropertyProvioder(Object entity,Type entityType)
            {
                _entity = entity;
               Property[] prs = null;
               
               // The attribute scan runs once per type; later entities of the same type reuse the
               // cached Property array.
               lock (loadedProperties.SyncRoot)
               {
                   if (!loadedProperties.ContainsKey(entityType))
                   {
                       prs = new PropertyFinder().ListProperty(typeof(PropertyChangeTrackAttribute), _entity,entityType);
                       loadedProperties.Add(entityType, prs);
                   }
               }
               prs = loadedProperties[entityType] as Property[];
                _properties = new Hashtable();
                foreach (Property p in prs)
                {
                    _properties.Add(p.Name, p);
                }
            }

            public Object Target
            {
                get { return _entity; }
            }

            public Hashtable Properties
            {
                get { return _properties; }
            }

            public Property GetProperty(string propertyName)
            {
                return _properties[propertyName] as Property;
            }
            /// <summary>
            /// Write the value of the property. If the property is found by checking the PropertyChangeTrackAttribute, then write the property
            /// </summary>
            /// <param name="property"></param>
            /// <param name="value"></param>
            public void WriteValue(Property property, Object value)
            {
                if (!property.CanWrite)
                    throw new Exception(string.Format("{0} is a readonly property", property));
                // An empty list is stored as null instead of as an empty collection.
                Object _v = value;
                // Check if the value is an IList,if yes and is empty,change it to null
                if(_v is System.Collections.IList)
                {
                    if(((System.Collections.IList)_v).Count==0)
                    {
                        _entity.GetType().GetProperty(property.Name).SetValue(_entity, null, null);
                        return;
                    }
                }

                try
                {
                    // Guid properties cannot hold null, so null or DBNull is written as
                    // Guid.Empty.
                    if (_entity.GetType().GetProperty(property.Name).PropertyType == typeof(Guid))
                    {
                        Guid gg = (value == null || value == DBNull.Value) ? Guid.Empty : (Guid)value;
                        _entity.GetType().GetProperty(property.Name).SetValue(_entity, gg, null);
                    }
                    else if (_entity.GetType().GetProperty(property.Name).PropertyType.Name.StartsWith("Nullable"))
                    {
                        _entity.GetType().GetProperty(property.Name).SetValue(_entity, value, null); 
                    }
                    else
                    {
                        // For other types, null and DBNull are skipped, so the property keeps its
                        // previous value.
                        if ((value != null && value != (Object)DBNull.Value))
                            _entity.GetType().GetProperty(property.Name).SetValue(_entity, value, null); 
                    }
                }
                finally
                {

                }
            }
            /// <summary>
            /// Read the value of the property. If the property is found by checking the PropertyChangeTrackAttribute, then return the value of the property
            /// </summary>
            /// <param name="property"></param>
            /// <returns></returns>
            public Object ReadValue(Property property)
            {
                // An unknown property, found as null by name, reads as null instead of throwing.
                if (property == null)
                    return null;
                if (!property.CanRead)
                    throw new Exception(string.Format("{0} is a writeonly property", property));
                return _entity.GetType().GetProperty(property.Name).GetValue(_entity, null);
            }

        }

    }
}
