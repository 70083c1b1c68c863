/*
 * Describes a property by name, readability, writability and type without holding reflection
 * objects; the private nested implementation is built only through the CreateProperty factories.
 * Static helpers find a PropertyInfo by name, trying public properties first and then non-public
 * instance properties, and throw when neither matches if asked to. A found PropertyInfo can be
 * turned into a Property via CreateProperty, and each Property can carry a PropertyEntityValue
 * assigned from inside the assembly.
 */
using System;
using System.Reflection;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public abstract class Property
    {
        private PropertyEntityValue extenderObjectModel;
        /// <summary>
        /// Holds the four values passed at construction and returns them unchanged from the
        /// abstract members.
        /// </summary>
        internal class PropertyImpl : Property
        {
            private string _name;
            private bool _read;
            private bool _write;
            private Type _type;

            public PropertyImpl(string name, bool read, bool write, Type type)
            {
                _name = name;
                _read = read;
                _write = write;
                _type = type;
            }

            public override string Name
            {
                get { return _name; }
            }

            public override bool CanRead
            {
                get { return _read; }
            }

            public override bool CanWrite
            {
                get { return _write; }
            }

            public override Type Type
            {
                get { return _type; }
            }
        }

        /// <summary>
        /// The search runs on objType, not on obj's runtime type; obj is only null-checked and
        /// named in the error message.
        /// </summary>
        public static PropertyInfo ReadPropertyInfo(object obj, string name, bool throwException, System.Type objType)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            //Get property Info
            PropertyInfo pi = objType.GetProperty(name);

            //if no property info is returned look for a non-public property of the same name
            if (pi == null)
                pi = objType.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic);

            //if no property info could be found and we should throw an exception - throw
            if (pi == null && throwException)
                throw new Exception(string.Format("Could not find the property '{0}' in '{1}'", name, obj.GetType()));

            return pi;
        }

        /// <summary>
        /// Same search as the other overload, but on obj's runtime type.
        /// </summary>
        public static PropertyInfo ReadPropertyInfo(object obj, string name, bool throwException)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            //Get property Info
            PropertyInfo pi = obj.GetType().GetProperty(name);
            
            //if no property info is returned look for a non-public property of the same name
            if (pi == null)
                pi = obj.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic);

            AttributeExtendHandler handler = obj as AttributeExtendHandler;
            if (pi == null && handler != null)
            {
                Property prop = handler.Properties[name] as Property;
            }

            //if no property info could be found and we should throw an exception - throw
            if (pi == null && throwException)
                throw new Exception(string.Format("Could not find the property '{0}' in '{1}'", name, obj.GetType()));
            
            return pi;
        }

        /// <summary>
        /// Copies name, CanRead, CanWrite and PropertyType, so the result no longer depends on the
        /// PropertyInfo.
        /// </summary>
        public static Property CreateProperty(PropertyInfo pi)
        {
            return CreateProperty(pi.Name, pi.CanRead, pi.CanWrite, pi.PropertyType);
        }

        public static Property CreateProperty(string name, bool canRead, bool canWrite, Type type)
        {
            return new PropertyImpl(name, canRead, canWrite, type);
        }

        /// <summary>
        /// For example, a property Age of type int prints as "Age:System.Int32".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}", Name, Type);
        }

        public abstract string Name { get; }

        public abstract bool CanRead { get; }

        public abstract bool CanWrite { get; }
        
        public abstract Type Type { get; }

        /// <summary>
        /// Can be read anywhere but assigned only within this assembly.
        /// </summary>
        public PropertyEntityValue ExtenderObjectModel
        {
            get { return extenderObjectModel; }
            internal set { extenderObjectModel = value; }
        }

    }
}
