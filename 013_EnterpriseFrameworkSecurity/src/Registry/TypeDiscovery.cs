/*
 * Finds a type's registrable methods by reflection. It considers every instance method declared on
 * the type itself, public or not, keeps those that carry RegisterAttribute, and wraps each as a
 * method address. Inherited and static methods are not considered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace EnterpriseFramework.Security.Registry
{
    internal class TypeDiscovery
    {
        internal IMethodAddress[] ListOperations(Type type)
        {
            List<IMethodAddress> methods = new List<IMethodAddress>();
            MethodInfo[] meths = type.GetMethods(BindingFlags.DeclaredOnly 
                | BindingFlags.Instance 
                | BindingFlags.Public
                | BindingFlags.NonPublic);

            foreach (MethodInfo mi in meths)
            {
                if (hasAttribute(mi))
                    methods.Add(SourceAddressFactory.CreateMethodAddress(mi));
            }
            return methods.ToArray();
        }

        private bool hasAttribute(MethodInfo mi)
        {
            // Attributes derived from RegisterAttribute also count.
            var atts = mi.GetCustomAttributes(typeof(RegisterAttribute), true);
            return atts.Length != 0;
        }
    }
}
