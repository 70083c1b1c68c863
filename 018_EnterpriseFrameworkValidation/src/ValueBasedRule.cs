using System;
using EnterpriseFramework.Validation.Rules;
using MelroVan;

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
            if (value != null && reference.GetType() != value.GetType() && ConvertHelper.IsNumber(reference) && ConvertHelper.IsNumber(value))
                return ConvertHelper.CompareNumbers(reference, value);
            return reference.CompareTo(value);
        }
    }
}
