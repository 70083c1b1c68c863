/*
 * Link for a method's return value. The first successful TryRetrieve invokes the method on target
 * with the stored arguments. Later calls return the cached Value without invoking the method
 * again.
 */
using System;
using System.Reflection;

namespace EnterpriseFramework.Validation.ValueLinks
{
    internal class ReturnLink : MethodLink
    {
        private MethodInfo _mi;
        private object[] _paramValues;

        public ReturnLink(MethodInfo mi, object[] paramValues)
            : base(mi.Name, MethodLink.GetParameterTypes(mi))
        {
            _paramValues = paramValues;
            _mi = mi;
        }

        public override bool TryRetrieve(object target, out object value)
        {
            object result = null;
            if (!HasValueInitialized)
            {
                try
                {
                    result = _mi.Invoke(target, _paramValues);
                    HasValueInitialized = true;
                    value = result;
                    return true;
                }
                catch (Exception ex)
                {
                    Exception = ex;
                    value = null;
                    // Staying uninitialized means the next TryRetrieve invokes the method again.
                    // The stored exception comes from MethodInfo.Invoke, which is a
                    // TargetInvocationException when the method itself threw.
                    HasValueInitialized = false;
                    result = null;
                    return false;
                }
                finally
                {
                    Value = result;
                }
            }
            value = Value;
            return true;
        }

        public override Type ValueType
        {
            get {
                return _mi.ReturnType;
            }
        }
    }
}
