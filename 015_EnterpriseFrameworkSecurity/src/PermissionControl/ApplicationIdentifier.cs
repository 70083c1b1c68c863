/*
 * Holds an application's name, namespace and version; the setters are private, so the values given
 * to the constructor stay fixed afterwards.
 */
using System;

namespace EnterpriseFramework.Security.PermissionControl
{
    public class ApplicationIdentifier : IApplicationIdentifier
    {
        public ApplicationIdentifier(string name, string _namespace, string version)
        {
            Name = name;
            Namespace = _namespace; 
            Version = version;
        }

        #region IApplicationIdentifier Members

        public string Name { get; private set; }

        public string Namespace { get; private set; }

        public string Version { get; private set; }

        #endregion
    }
}
