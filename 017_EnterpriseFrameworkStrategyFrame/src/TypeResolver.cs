/*
 * Resolves a type name, first as given and then prefixed by the default namespace, returning null
 * when neither is found.
 */
using System;

namespace EnterpriseFramework.StrategyFramework
{
    public class TypeResolver
    {
        public static Type GetType(string defualtNamespace, string typeAddress)
        {
            Type t = Type.GetType(typeAddress, false, false);
            if (t == null && !string.IsNullOrEmpty(defualtNamespace))
                t = Type.GetType(defualtNamespace + "." + typeAddress, false, false);

            return t;
        }
    }
}
