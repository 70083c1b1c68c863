/*
 * Link for one method argument whose value is fixed at construction; TryRetrieve returns that
 * value and succeeds every time.
 */
using System;
using System.Reflection;

namespace EnterpriseFramework.Validation.ValueLinks
{
    internal class ParameterLink : MethodLink
    {
        private ParameterInfo _pi;

        public ParameterLink(object target, ParameterInfo pi, object value)
            : base(pi.Name, MethodLink.GetParameterTypes(pi))
        {
            // MemberName is the parameter name; MethodName records the declaring method's name.
            MethodName = ((MethodBase)pi.Member).Name;
            Value = value;
            _pi = pi;
            HasValueInitialized = true;
        }

        public override bool TryRetrieve(object target, out object value)
        {
            value = Value;
            return true;
        }

        public override Type ValueType
        {
            get {
                return _pi.ParameterType;
            }
        }
    }
}
