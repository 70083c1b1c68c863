using System;
using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation
{
    /// <summary>
    /// Leaf rule checking one value of the given type.
    /// </summary>
    public abstract class ValueBasedRule<ValueType>:ValidationRule
    {
        #region execution member
        public abstract bool Execute(ValueType value);
        #endregion

        /// <summary>
        /// Compares a reference with a value; numbers of different types (an int member against a
        /// long bound) are compared by value instead of throwing in CompareTo.
        /// </summary>
        protected static int Compare(IComparable reference, object value)
        {
            if (value != null && reference.GetType() != value.GetType() && IsNumber(reference) && IsNumber(value))
            {
                if (reference is double || reference is float || value is double || value is float)
                    return Convert.ToDouble(reference).CompareTo(Convert.ToDouble(value));
                return Convert.ToDecimal(reference).CompareTo(Convert.ToDecimal(value));
            }
            return reference.CompareTo(value);
        }

        private static bool IsNumber(object value)
        {
            TypeCode code = Convert.GetTypeCode(value);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }
    }
}
