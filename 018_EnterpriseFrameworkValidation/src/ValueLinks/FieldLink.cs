/*
 * Value link for a field. TryRetrieve reads the field through reflection and records the value,
 * the success flag and any exception on the link.
 */
using System;
using System.Reflection;

namespace EnterpriseFramework.Validation.ValueLinks
{
    internal class FieldLink : MemberValueRetriever
    {
        private FieldInfo _ff;

        public FieldLink(FieldInfo ff)
            : base(ff.Name)
        {
            _ff = ff;
            // Null parameter types mark a member that is not a method.
            ParameterTypes = null;
        }

        public override bool TryRetrieve(object target, out object value)
        {
            object result = null;
            try
            {
                result = _ff.GetValue(target);
                value = result;
                HasValueInitialized = true;
                return true;
            }
            catch (Exception ex)
            {
                // A failed read returns false and leaves Value null; the exception stays on the
                // link for callers to inspect.
                Exception = ex;
                result = null;
                value = result;
                HasValueInitialized = false;
                return false;
            }
            finally
            {
                Value = result;
            }
        }

        public override Type ValueType
        {
            get {
                return _ff.FieldType;
            }
        }
    }
}
