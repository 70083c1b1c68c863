/*
 * Attribute form of an application identifier: it names the application that a method, class or
 * assembly belongs to, and ApplicationIdentifierAttributeFinder reads it back from the call stack.
 * The values are fixed at construction because the setters are private.
 */
using System;
using System.Reflection;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security
{
    /// <summary>
    /// Mark class or method with this attribute to create relation between them and resourceName
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ApplicationIdentifierAttribute : Attribute, IApplicationIdentifier
    {
        public ApplicationIdentifierAttribute(string @namespace, string name, string version)
        {
            Namespace = @namespace;
            Name = name;
            Version = version;
        }

        #region IApplicationIdentifier Members

        public string Namespace { get; private set; }

        public string Name { get; private set; }

        public string Version { get; private set; }

        #endregion
    }
}
