/*
 * Describes a readable or writable property by name and type, and offers reflection helpers.
 * CreateProperty builds a PropertyImpl from either a PropertyInfo or explicit values, and
 * ReadPropertyInfo looks a property up by name, trying public members first and then non-public
 * instance members.
 */
using System;
using System.Reflection;
using EnterpriseFramework.Entity.Synchronization;

namespace EnterpriseFramework.Entity
{
    /// <summary>
    /// This class represents a single accessible property.
    /// </summary>
    public abstract class Property
    {
        public abstract String Name { get; }
        public abstract Boolean CanRead { get; }
        public abstract Boolean CanWrite { get; }
        public abstract Type Type { get; }

        /// <summary>
        /// Searches objType rather than the runtime type of obj, though obj must still be non-null
        /// and its runtime type is what the error message names.
        /// </summary>
        public static PropertyInfo ReadPropertyInfo(object obj, string name, bool throwException,Type objType)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            // The single-argument GetProperty sees only public members, hence the second lookup
            // for non-public instance ones.
            PropertyInfo pi = objType.GetProperty(name);
                if (pi == null)
                    pi = objType.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance);
            // With throwException false a missing property returns null instead of throwing.
            if (pi == null && throwException)
                throw new Exception(
                    String.Format("Could not find the property '{0}' in '{1}'", name, obj.GetType()));
            return pi;
        }

        public static PropertyInfo ReadPropertyInfo(object obj, string name, bool throwException)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            PropertyInfo pi = obj.GetType().GetProperty(name);
            if (pi == null)
                pi = obj.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (pi == null && obj is AttributeExtendHandler)
            {
               // Reached only when reflection finds nothing on an AttributeExtendHandler.
               Property prop = ((AttributeExtendHandler)obj).Properties[name] as Property;
            }
            if (pi == null && throwException)
                throw new Exception(
                    String.Format("Could not find the property '{0}' in '{1}'", name, obj.GetType()));
            return pi;
        }

        /// <summary>
        /// Copies name, readability, writability and PropertyType from the PropertyInfo; pi must
        /// not be null.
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
        /// Holds the four values fixed at construction; nothing changes them afterwards.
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
            public override string Name { get { return _name; } }
            public override bool CanRead { get { return _read; } }
            public override bool CanWrite { get { return _write; } }
            public override Type Type { get { return _type; } }
        }

        /// <summary>
        /// Formats as Name:Type, for example Id:System.Int64 for a long property named Id.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}", Name, Type);
        }
    }
}
