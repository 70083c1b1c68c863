/*
 * Plain IApplicationIdentifier built directly from namespace, name and version strings, with
 * values fixed once the constructor has run.
 */
using System;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security
{
    public class GenericApplicationIdentifier : IApplicationIdentifier
    {
        public GenericApplicationIdentifier(string @namespace, string name, string version)
        {
            Namespace = @namespace;
            Name = name;
            Version = version;
        }

        public string Namespace { get; private set; }

        public string Name { get; private set; }

        public string Version { get; private set; }
    }
}
