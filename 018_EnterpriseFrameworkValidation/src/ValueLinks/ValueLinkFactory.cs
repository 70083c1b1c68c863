/*
 * Creates value links for fields, properties, method arguments and method return values, either
 * from reflection objects or by finding members by name on target's runtime type. RetreiveMember
 * picks the link kind from the lookup. A null type array yields a property or field link, and a
 * non-null array yields a return link bound to paramValues. The Current variants read the calling
 * method from the stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;

namespace EnterpriseFramework.Validation.ValueLinks
{
    public static class ValueLinkFactory
    {
        public static MethodBase CurrentMethod
        {
            get {
                // StackTrace(1) skips this getter's frame, so frame 0 is the method that read the
                // property.
                return new StackTrace(1).GetFrame(0).GetMethod();
            }
        }

        public static IMemberValueRetriever RetreiveField(FieldInfo ff)
        {
            return new FieldLink(ff);
        }

        public static IMemberValueRetriever RetreiveField(object target, string fieldName)
        {
            // GetField with only a name finds public fields only.
            FieldInfo fi = target.GetType().GetField(fieldName);
            return RetreiveField(fi);
        }

        public static IMemberValueRetriever RetreiveMethodReturn(MethodInfo mf, params object[] argsValues)
        {
            return new ReturnLink(mf, argsValues);
        }

        public static IMemberValueRetriever RetreiveMethodReturn(object target, string methodName, params object[] args)
        {
            // GetMethod with only a name throws AmbiguousMatchException when the method is
            // overloaded.
            MethodInfo mi = target.GetType().GetMethod(methodName);
            return RetreiveMethodReturn(mi, args);
        }

        public static IMemberValueRetriever[] RetreiveCurrentMethodParameter(object target, params object[] values)
        {
            // After skipping this method's frame, frame 0 is the caller whose arguments are being
            // wrapped.
            MethodBase method = new StackTrace(1).GetFrame(0).GetMethod();
            return RetreiveMethodParameter(target, method, values);
        }

        public static IMemberValueRetriever[] RetreiveMethodParameter(object target, MethodBase method, params object[] values)
        {
            ParameterInfo[] parameters = method.GetParameters();
            // values must hold one entry per parameter, in declaration order. For M(int a, string
            // b), the values {5, "x"} give two links, and three values throw.
            if (parameters.Length != values.Length) throw new Exception("Method values count incorrect");
            List<ParameterLink> links = new List<ParameterLink>();
            for (int i = 0; i < parameters.Length; i++) links.Add(new ParameterLink(target, parameters[i], values[i]));
            return links.ToArray();
        }

        public static IMemberValueRetriever RetreiveProperty(PropertyInfo pi)
        {
            return new PropertyLink(pi);
        }

        public static IMemberValueRetriever RetreiveProperty(object target, string propertyName)
        {
            PropertyInfo pi = target.GetType().GetProperty(propertyName);
            return RetreiveProperty(pi);
        }

        public static IMemberValueRetriever RetreiveMember(object target, string memberName, Type[] argType, object[] paramValues)
        {
            MemberInfo member = MemberInfoUtil.Find(target, memberName, argType);
            if (member.MemberType == MemberTypes.Property)
                return RetreiveProperty((PropertyInfo)member);
            else if (member.MemberType == MemberTypes.Field)
                return RetreiveField((FieldInfo)member);
            else
                return RetreiveMethodReturn((MethodInfo)member, paramValues);
        }
    }
}
