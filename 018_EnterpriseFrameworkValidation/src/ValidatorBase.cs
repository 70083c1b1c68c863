/*
 * Shared core for validators: ValidateCore runs the rules for one member value and reports the
 * outcome. It wraps the value link in a ValueAccessContext and asks the modeler factory for a rule
 * loader. It then builds the root rule and runs an ExecutionEngine over it when the root has
 * children. Finally it copies the link's value and type and the engine's logs into a
 * ValidationEventArgs, raises Validated, and returns that object. Subclasses choose which members
 * to check and collect exceptions through AddException.
 */
using System;
using System.Collections.Generic;
using EnterpriseFramework.Validation.Engine;
using System.Collections.ObjectModel;
using EnterpriseFramework.Validation.ValueLinks;
using EnterpriseFramework.Validation.Rules;
using EnterpriseFramework.Validation.Modeler;

namespace EnterpriseFramework.Validation
{
    public abstract class ValidatorBase
    {
        /// <summary>
        /// Read-only wrapper made once over _listExceptions, so Exceptions shows later additions
        /// and clears without being rebuilt.
        /// </summary>
        private ReadOnlyCollection<Exception> _col;
        private List<Exception> _listExceptions;

        public abstract bool Validate(object target);

        #region 物件內可重複訪問的Exception群集
        public virtual ReadOnlyCollection<Exception> Exceptions
        {
            get {
                return _col;
            }
        }

        /// <summary>
        /// Raised once per ValidateCore call that builds a root rule, including nested calls made
        /// for object graphs.
        /// </summary>
        public event EventHandler<ValidationEventArgs> Validated;
        #endregion

        protected ValidatorBase()
        {
            _listExceptions = new List<Exception>();
            _col = new ReadOnlyCollection<Exception>(_listExceptions);
        }

        #region Exception群集相關操作
        protected void AddException(Exception ex)
        {
            _listExceptions.Add(ex);
        }

        protected void ClearExceptions()
        {
            _listExceptions.Clear();
        }
        #endregion

        /// <summary>
        /// PartOfValidate
        /// ValidationResult 循環相依
        /// </summary>
        /// <param name="target"></param>
        /// <param name="modelSource"></param>
        /// <param name="retiever"></param>
        /// <returns></returns>
        protected ValidationEventArgs ValidateCore(object target, IModelSource modelSource, IMemberValueRetriever retiever)
        {
            /*
             * ValidationEventArgs 呼叫端的事件管理
             *      運做流程中不耦合呼叫端的管理流程，只處理驗證結果的收集
             *      
             * ValueAccessContext 是執行過程與取值來源的橋接器
             *      modelSoure包含執行過程所有需要訪問的來源模式
             *      valueRetriever包含實際讀值流程
             *      ValueAccessContext是工廠分配的取值資料來源與驗證執行過程的橋接器。
             * 
             * RuleModeler 處理特定型別的模式
             * 
             * AggregatedManager 組合
             * 
             */

            //驗證回圈管理事件状態
            ValidationEventArgs e = new ValidationEventArgs(retiever.MemberName, target, GetMemberType(retiever));
            // One context per call, so its sink registry and ValueType belong to this member only.
            ValueAccessContext context = new ValueAccessContext(retiever);
            IValidationRuleLoader loader = ValidationRuleModelerFactory.Load(target, modelSource);

            /*
             * 執行流程中策略、模式的相依性順序
             * StartRule:建立執行Root-StartRule。
             * AggregatedRule:建立Rule清單。
             * ValidationRule:依模式自訂，一律先進行驗證，後進行HandleFailed的流程
             */
            IAggregatedRule rootRule = loader.CreateRule(context);
            // No root rule means nothing applies to this member. No event is raised, and callers
            // receive null, which they treat as neither pass nor fail.
            if (rootRule == null) return null;

            ExecutionEngine engine = new ExecutionEngine();

            // An empty root skips the engine and leaves ValidationResult at its default of false.
            if (rootRule.Rules.Length > 0)
            {
                /*
                * ExecutionEngine 負責執行、結果與訊息回報
                * 
                * 驗證結果
                * 
                * 驗證訊息
                *  - 日誌管理器
                *  - 檢閱RuleManager.ResultLogger的註解及使用方式
                */
                e.ValidationResult = engine.Validate(target, context, rootRule);
            }

            /*
             * 因為ValidationEventArgs行允許你透過VaildatedHandler去處理終端的ValidationResult、
             * ValidatedValue等真正的結果的過程，不同於整個ExecutionEngine執行的流程是個封閉的環境；
             * 因此在ValidationEventArgs被傳送引發器，執行VaildatedHandler處理終端結果時的前置
             * 過程中，將執行驗證後所收集的訊息等寫入ValidationEventArgs物件內。並透過ValidatedFired
             * 執行VaildatedHandler
             */
            e.ValidatedValue = retiever.Value;
            // Value is read from the link rather than fetched again. It is whatever the link's
            // last TryRetrieve stored, or the fixed argument for a ParameterLink.
            e.TargetType = retiever.ValueType;
            e.ValidationLog = engine.CollectExecutionLogs();
            OnValidated(e);
            return e;
        }

        /// <summary>
        /// Maps the link's runtime type to PartType. ReturnLink and ParameterLink are tested inside
        /// the MethodLink branch, and any other link type throws.
        /// </summary>
        private ValidationEventArgs.PartType GetMemberType(IMemberValueRetriever retiever)
        {
            if (retiever is MethodLink)
            {
                if (retiever is ReturnLink)
                {
                    return ValidationEventArgs.PartType.MethodReturn;
                }
                else if (retiever is ParameterLink)
                {
                    return ValidationEventArgs.PartType.MethodParameter;
                }
            }
            else if (retiever is PropertyLink)
            {
                return ValidationEventArgs.PartType.Property;
            }
            else if (retiever is FieldLink)
            {
                return ValidationEventArgs.PartType.Field;
            }
            throw new Exception("Unknown retriever type");
        }

        /// <summary>
        /// 由驗證流程結束時產生的事件。
        /// 此事件讓驗證流程的管理者可決定終端結果的處理。
        /// </summary>
        /// <param name="e">驗證結果與訊息收集結果</param>
        protected void OnValidated(ValidationEventArgs e)
        {
            // Handlers run synchronously before ValidateCore returns e.
            if (Validated != null) Validated(this, e);
        }
    }
}
