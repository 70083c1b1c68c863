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
    }
}
