/*
 * Result of validating one member, argument or return value, filled by ValidatorBase.ValidateCore
 * and passed to the Validated event. Its setters are internal. Code outside the assembly reads it
 * only through the read-only views ValidatedPart, Validation and Target, each of which is this
 * object cast to an interface.
 */
using System;
using EnterpriseFramework.Validation.Engine;
using EnterpriseFramework.Validation.ValueLinks;
using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation
{
    #region 驗證事件
    public class ValidationEventArgs:EventArgs, IValidatedPart, IValidationResult, ITargetObject
    {
        /// <summary>
        /// Chosen from the runtime type of the value link: return, parameter, property or field.
        /// </summary>
        public enum PartType
        {
            MethodReturn,
            MethodParameter,
            Property,
            Field
        }

		public ValidationEventArgs(string name, object target, PartType memberType)
		{
            TargetObject = target;
			ValidatedMemberName = name;
			ValidatedMemberType = memberType;
        }
        #region Internal Properties
        /// <summary>
        /// ValidateCore fills this with the link's ValueType, the declared type of the validated
        /// member or return value; ITargetObject.Type returns it.
        /// </summary>
        internal Type TargetType
        {
            get;
            set;
        }

        internal object TargetObject
        {
            get;
            set;
        }

		internal PartType ValidatedMemberType
        {
            get;
            set;
        }

        internal object ValidatedValue
        {
            get;
            set;
        }

        internal string ValidatedMemberName
        {
            get;
            set;
        }

        internal IRuleExecutionResultCollection ValidationLog
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to false. ValidateCore sets it only when the root rule has children, so a
        /// member with an empty root rule reports false.
        /// </summary>
        internal bool ValidationResult
        {
            get;
            set;
        }
        #endregion

        #region External Properties

        PartType IValidatedPart.Type
        {
            get { return ValidatedMemberType; }
        }

        object IValidatedPart.Value
        {
            get { return ValidatedValue; }
        }

        string IValidatedPart.Name
        {
            get { return ValidatedMemberName; }
        }

        IRuleExecutionResultCollection IValidationResult.Logs
        {
            get { return ValidationLog; }
        }

        bool IValidationResult.Result
        {
            get { return ValidationResult; }
        }

        object ITargetObject.Object
        {
            get { return TargetObject; }
        }

        Type ITargetObject.Type
        {
            get { return TargetType; }
        }

        public IValidatedPart ValidatedPart
        {
            get { return this; }
        }

        public IValidationResult Validation
        {
            get { return this; }
        }

        public ITargetObject Target
        {
            get { return this; }
        }
        #endregion
    }

    #endregion
}
