/*
 * Validates one method of a target, found by name and parameter types, checking its argument
 * values, its return value or both as Policy selects. Parameter checks build one value link per
 * argument. The return check builds a link that invokes the method with the stored arguments, so
 * checking the return value runs the method. Each check writes PreConditionValidationResult or
 * ReturnValueValidationResult, and Validate ANDs these with MethodInvoked. An exception thrown by
 * the invoked method is added to Exceptions, and the returned value is kept in MethodResult.
 */
using System;
using EnterpriseFramework.Validation.Rules;
using EnterpriseFramework.Validation.Modeler;
using EnterpriseFramework.Validation.ValueLinks;

namespace EnterpriseFramework.Validation
{
    /// <summary>
    /// 定義驗證程序參數驗證或返回值驗證的模式
    /// </summary>
    public class ObjectMethodValidator:ValidatorBase
    {
        /// <summary>
        /// The method name and parameter types drive both the parameter lookup and the return link.
        /// paramTypes must be a non-null array, empty for a parameterless method, because a null
        /// array makes the member lookup search properties and fields instead.
        /// </summary>
        private string _methodName;
        private Type[] _paramTypes;
        private object[] _paramValues;
        private object _result;

        public ObjectMethodValidator(string methodName, Type[] paramTypes, object[] paramValues)
        {
            _methodName = methodName;
            _paramTypes = paramTypes;
            _paramValues = paramValues;
            //預設值
            ValidationPolicy = Policy.BothWhenPreconditionPassed;
            // Both results start true, so a policy that skips one check leaves that side passing
            // in the final AND.
            ReturnValueValidationResult = true;
            PreConditionValidationResult = true;
        }

        /// <summary>
        /// False until validateReturnValue gets past CanBeValidated. Validate requires it, so a
        /// return check that the provider declines makes Validate return false.
        /// </summary>
        public bool MethodInvoked
        {
            get;
            private set;
        }

        /// <summary>
        /// 驗證策略
        /// </summary>
        public Policy ValidationPolicy
        {
            get;
            set;
        }

        /// <summary>
        /// 比較標的方法參數的驗證結果
        /// </summary>
        public bool PreConditionValidationResult
        {
            get;
            set;
        }

        /// <summary>
        /// 比較標的方法返回值的驗證結果
        /// </summary>
        public bool ReturnValueValidationResult
        {
            get;
            set;
        }

        /// <summary>
        /// Traces by policy. ParameterOnly returns PreConditionValidationResult without invoking
        /// the method. ReturnValueOnly skips the parameters, giving ReturnValueValidationResult
        /// &amp;&amp; MethodInvoked. BothAlways runs both checks and ANDs all three values.
        /// BothWhenPreconditionPassed returns false before the method is invoked when any argument
        /// fails.
        /// </summary>
        public override bool Validate(object target)
        {
            //調用前置條件驗證
            
            /*
             * 前置條件驗證：只驗證參數、不驗證返回值
             */
            if(ValidationPolicy == Policy.BothWhenPreconditionPassed ||
               ValidationPolicy == Policy.ParameterOnly ||
               ValidationPolicy == Policy.BothAlways)
            {
                validateParameters(target);
                //前置條件驗證結果
                if(ValidationPolicy == Policy.ParameterOnly) return PreConditionValidationResult;
            }
            /*
             * 驗證結束條件：如果
             *   1.驗證策略是決定於方法參數驗證的結果
             *   2.方法參數驗證結果是不通過
             * 則不再驗證後置條件
             */
            if(ValidationPolicy == Policy.BothWhenPreconditionPassed && PreConditionValidationResult == false) return false;
            
            /*
             * 後置條件驗證：只驗證返回值、不驗證參數
             */
            validateReturnValue(target);

            //驗證結束條件
            /*
             * PreConditionValidationResult:結果可以確認前置條件是否有通過或
             *   是否是不管參數驗證結果而繼續執行
             *   後置條件驗證
             * 
             * ReturnValueValidationResult:後置驗證通過的結果
             * 
             * 
             * MethodInvoked:由於你需要驗證方法的返回結果，因此方法時需被調用
             *  i.e. 後置條件驗證的前提
             */
            return PreConditionValidationResult && ReturnValueValidationResult && MethodInvoked;
        }

        /// <summary>
        /// Resolves the MethodInfo from the name and types, then makes one ParameterLink per
        /// argument; the argument count must equal the parameter count or the factory throws. The
        /// result is reset to true and turned false by any argument that reports false. Arguments
        /// declined by their provider count as passing.
        /// </summary>
        private bool validateParameters(object target)
        { 
            //retriver on method's paramters
            IMemberValueRetriever[] retrivers = 
                ValueLinkFactory.RetreiveMethodParameter(target, (System.Reflection.MethodInfo)MemberInfoUtil.Find(target, _methodName, _paramTypes), _paramValues);
            
            PreConditionValidationResult = true;
            foreach (IMemberValueRetriever retriever in retrivers)
            {
                IModelSourceProvider provider = ModelSourceFactory.CreateModelSourceByAttribute(target, retriever);
                if (provider == null) throw new Exception(string.Format("IModelSourceProvider for the member named '{0}' can not be null", retriever.MemberName));

                if (!provider.CanBeValidated(retriever)) { continue; }

                ValidationEventArgs e = ValidateCore(target, provider.GetModelSource(retriever), retriever);
                //e maybe null even CanBeValidated returned true.
                if (e!=null && e.ValidationResult == false) PreConditionValidationResult = false;
            }
            return PreConditionValidationResult;
        }

        /// <summary>
        /// Non-null parameter types make RetreiveMember return a ReturnLink. The method runs when
        /// that link's TryRetrieve is called, as ValueAccessContext.TryRetrieve does. A failed
        /// invocation leaves Value null and records the exception on the link.
        /// </summary>
        private void validateReturnValue(object target)
        {
            ReturnValueValidationResult = true;
            ValidationEventArgs e = null;
            ReturnLink retriever = (ReturnLink)ValueLinkFactory.RetreiveMember(target, _methodName, _paramTypes, _paramValues);
            IModelSourceProvider provider = ModelSourceFactory.CreateModelSourceByAttribute(target, retriever);
            if (provider == null) throw new Exception(string.Format("IModelSourceProvider for the member named '{0}' can not be null", retriever.MemberName));

            if (!provider.CanBeValidated(retriever)) return;

            e = ValidateCore(target, provider.GetModelSource(retriever), retriever);
            //e maybe null even CanBeValidated returned true.
            _result = retriever.Value;
            // The link keeps what the invoked method threw; Exceptions is where callers read it.
            if (retriever.Exception != null) AddException(retriever.Exception);
            MethodInvoked = true;
            if (e!=null && e.ValidationResult == false) ReturnValueValidationResult = false;
        }

        /// <summary>
        /// Return value from the last return check; null before one has run or when the invocation
        /// threw.
        /// </summary>
        public object MethodResult
        {
            get {
                return _result;
            }
        }

        /// <summary>
        /// 定義ObjectMethodValidator的驗證策略
        /// </summary>
        public enum Policy
        {
            /// <summary>
            /// 只對參數進行驗證，但是不驗證返回值
            /// </summary>
            ParameterOnly = 0,
            /// <summary>
            /// 只對返回值進行驗證，但是不驗證參數
            /// </summary>
            ReturnValueOnly = 1,
            /// <summary>
            /// 驗證參數與返回值，但是忽略前置條件
            /// </summary>
            BothAlways = 2,
            /// <summary>
            /// 驗證參數與返回值，但是當參數前置條件不通過時將，直接略過返回值
            /// </summary>
            BothWhenPreconditionPassed = 3
        }
    }
}
