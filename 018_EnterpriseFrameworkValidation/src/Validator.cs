/*
 * Static entry points that create a fresh validator on every call, so no state carries between
 * calls. Object checks use ObjectAttributeValidator. Method checks use ObjectMethodValidator with
 * Policy ParameterOnly or ReturnValueOnly. The Current variants find the calling method from the
 * stack.
 */
using System;
using EnterpriseFramework.Validation.Rules;
using System.Diagnostics;
using System.Reflection;
using EnterpriseFramework.Validation.ValueLinks;

namespace EnterpriseFramework.Validation
{
    /// <summary>
    /// 靜態類別，用以提供驗證介面
    /// </summary>
    public static class Validator
    {
        /// <summary>
        /// Checks every public property and field of target, with no names excluded.
        /// </summary>
        public static bool ValidateObjectProperties(object target)
        {
            ObjectAttributeValidator validator = new ObjectAttributeValidator();
            return validator.Validate(target);
        }

        /// <summary>
        /// 驗證物件的屬性值
        /// </summary>
        /// <param name="target"></param>
        /// <param name="exceptions"></param>
        /// <returns></returns>
        public static bool ValidateObjectProperties(object target, string[] exceptions)
        {
            ObjectAttributeValidator validator = new ObjectAttributeValidator();
            validator.AddMemberException(exceptions);
            return validator.Validate(target);
        }

        /// <summary>
        /// 驗證當時調用此驗證的方法參數
        /// </summary>
        /// <param name="target"></param>
        /// <param name="parameterValues"></param>
        /// <returns></returns>
        public static bool ValidateCurrentMethodParameters(object target, object[] parameterValues)
        {
            // StackTrace(1) drops this method's frame, so frame 0 is the caller. The cast throws
            // InvalidCastException when the caller is a constructor, since that frame yields a
            // ConstructorInfo.
            MethodInfo mi = (MethodInfo)new StackTrace(1).GetFrame(0).GetMethod();
            return ValidateMethodParameters(target, mi, parameterValues);
        }

        /// <summary>
        /// 驗證指定的方法參數
        /// </summary>
        /// <param name="target"></param>
        /// <param name="methodInfo"></param>
        /// <param name="parameterValues"></param>
        /// <returns></returns>
        public static bool ValidateMethodParameters(object target, MethodInfo methodInfo, object[] parameterValues)
        {
            ObjectMethodValidator validator;
            
            // Parameter types come from the MethodInfo in declaration order and are used to find
            // the method again by name on target's runtime type.
            validator = new ObjectMethodValidator(methodInfo.Name, MethodLink.GetParameterTypes(methodInfo), parameterValues);
            validator.ValidationPolicy = ObjectMethodValidator.Policy.ParameterOnly;
            bool result = validator.Validate(target);

            return result;
        }

        public static bool ValidateCurrentMethodReturnValue(object target, object[] parameterValues,out object value,out Exception exception)
        {
            // Same stack lookup as above; the return check then invokes the calling method itself
            // with parameterValues.
            MethodInfo mi = (MethodInfo)new StackTrace(1).GetFrame(0).GetMethod();
            return ValidateMethodReturnValue(target, mi, parameterValues,out value,out exception);
        }

        public static bool ValidateMethodReturnValue(object target, MethodInfo methodInfo, object[] parameterValues,out object value,out Exception exception)
        {
            ObjectMethodValidator validator;

            // ReturnValueOnly invokes the method through the return link; value receives its
            // result, or null if it threw.
            validator = new ObjectMethodValidator(methodInfo.Name, MethodLink.GetParameterTypes(methodInfo), parameterValues);
            validator.ValidationPolicy = ObjectMethodValidator.Policy.ReturnValueOnly;

            bool result = validator.Validate(target);
            value = validator.MethodResult;
            // Only the first collected exception is returned. Because the method runs through
            // MethodInfo.Invoke, an exception it throws arrives wrapped in a
            // TargetInvocationException.
            exception = validator.Exceptions.Count>0?validator.Exceptions[0]:null;

            return result;
        }
    }
}
