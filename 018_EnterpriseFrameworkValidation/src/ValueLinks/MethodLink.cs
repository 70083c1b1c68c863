/*
 * Base for links tied to a method, holding its parameter types and method name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace EnterpriseFramework.Validation.ValueLinks
{
    internal abstract class MethodLink : MemberValueRetriever
    {
        public MethodLink(string name, Type[] parameterTypes)
            : base(name)
        {
            ParameterTypes = parameterTypes;
            // The type test sees the runtime type, so a ReturnLink gets the method name here.
            // ParameterLink's name is the parameter's, so it sets MethodName itself.
            if (this is ReturnLink) MethodName = name;
        }

        public string MethodName
        {
            get;
            set;
        }

        protected internal static Type[] GetParameterTypes(MethodBase mi)
        {
            List<Type> types = new List<Type>();
            // Types follow declaration order; for M(int a, ref string b) the array holds Int32 and
            // String&.
            foreach (ParameterInfo pi in mi.GetParameters()) types.Add(pi.ParameterType);
            return types.ToArray();
        }

        protected internal static Type[] GetParameterTypes(ParameterInfo pi)
        {
            return GetParameterTypes((MethodBase)pi.Member);
        }
    }
}
