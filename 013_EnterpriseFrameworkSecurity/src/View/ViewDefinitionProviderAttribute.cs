/*
 * Marks a class with one or more static methods that supply its view definitions;
 * SourceAddressFactory.CreateViewAddress reads these attributes. A null Type means the method
 * lives on the marked class itself.
 */
using System;

namespace EnterpriseFramework.Security.View
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class ViewDefinitionProviderAttribute : Attribute
    {
        public ViewDefinitionProviderAttribute(Type type, string methodName)
        {
            Type = type;
            MethodName = methodName;
        }

        /// <summary>
        /// Publicly settable so CreateViewAddress can fill in the decorated type when this is null.
        /// </summary>
        public Type Type
        {
            get;
            set;
        }

        public string MethodName
        {
            get;
            private set;
        }
    }
}
