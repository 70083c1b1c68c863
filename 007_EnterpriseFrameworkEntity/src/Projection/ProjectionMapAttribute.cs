using System;

namespace EnterpriseFramework.Entity.Projection
{
    /// <summary>
    /// Defines the mapping class for the property. (DTO must use this attribute over a property that a custom mapper exists for it, e.g. Collection<T>).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ProjectionMapAttribute : PropertyMapAttribute
    {
        public Type ClassMap
        {
            get;
            set;
        }

        public ProjectionMapAttribute()
        {
        }

        /// <summary>
        /// Names the property on the other side of the mapping.
        /// </summary>
        public ProjectionMapAttribute(string property)
            : base(property)
        {
        }

        /// <summary>
        /// Sets the class that values or instances of the annotated type are projected into.
        /// </summary>
        public ProjectionMapAttribute(Type classType)
        {
            ClassMap = classType;
        }

    }
}
