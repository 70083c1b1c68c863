/*
 * Finds where a member's rule attributes live and wraps that reflection object in an
 * AttributeBasedModelSource. A target that is itself an IModelSourceProvider is returned as is.
 * Otherwise the retriever's link type picks a method return value, a method parameter, a property
 * or a field of the target's runtime type. Any other case ends in the final exception.
 */
using System;
using System.Reflection;
using EnterpriseFramework.Validation.Modeler.Attributes;
using EnterpriseFramework.Validation.ValueLinks;


namespace EnterpriseFramework.Validation.Modeler
{
    static class ModelSourceFactory
    {
        internal static IModelSourceProvider CreateModelSourceByAttribute(object target, IMemberValueRetriever retriever)
        {
            if (target is IModelSourceProvider)
            {
                return (IModelSourceProvider)target;
            }
            else
            {
                if (retriever is MethodLink)
                {
                    MethodLink mlink = retriever as MethodLink;
                    // The method is looked up on the runtime type by name and parameter types; a
                    // missing method leaves mi null.
                    MethodInfo mi = target.GetType().GetMethod(mlink.MethodName, mlink.ParameterTypes);
                    // Reached only when the retriever is also a MethodLink.
                    if (retriever is ReturnLink)
                    {
                        // Return-value rules are declared as [return: ...] attributes.
                        return new AttributeBasedModelSource(mi.ReturnTypeCustomAttributes);
                    }
                    else if (retriever is ParameterLink)
                    {
                        ParameterInfo[] pis = mi.GetParameters();
                        foreach (ParameterInfo pi in pis)
                            if (pi.Name == retriever.MemberName)
                                return new AttributeBasedModelSource(pi);
                    }
                }
                else if (retriever is PropertyLink)
                {
                    // A missing property gives null, which the AttributeBasedModelSource
                    // constructor rejects with ArgumentNullException.
                    PropertyInfo m = target.GetType().GetProperty(retriever.MemberName);
                    return new AttributeBasedModelSource(m);
                }
                else if (retriever is FieldLink)
                {
                    FieldInfo m = target.GetType().GetField(retriever.MemberName);
                    return new AttributeBasedModelSource(m);
                }
            }
            throw new Exception("Unknown retriever type");
        }
        internal static IModelSource CreateModelSourceByConfig(object target, IMemberValueRetriever retriever)
        {
            // Always throws, so rules are never read from config.
            throw new NotImplementedException("This version does not support rule in config");
        }
    }
}
