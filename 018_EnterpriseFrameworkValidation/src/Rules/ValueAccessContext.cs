/*
 * Bridges a member's value link and the rules that read it. TryRetrieve fetches the value through
 * the link. When a sink is registered for the asking rule, that sink may replace the value and its
 * type before the rule sees them. ValueType then reports the type of the value just returned, so
 * it can differ between rules that have different sinks.
 */
using System;
using System.Collections.Generic;
using EnterpriseFramework.Validation.ValueLinks;

namespace EnterpriseFramework.Validation.Rules
{
    public class ValueAccessContext:IValueAccessProvider
    {
        private IMemberValueRetriever _valueRetriever;
        /// <summary>
        /// Keyed by the rule that reads the value, so each rule can see the member through its own
        /// sink.
        /// </summary>
        private Dictionary<ValidationRule, IContextValueProvider> _sinkRegistry;

        /// <summary>
        ///  1.允許targetAccessor依Retriever.ValueType順暢進行取值，與IContextValueProvider進行後續運用
        ///  2.當訪問於特定Rule上，給予一個值存取點
        ///  3.IContextValueProvider的生成終端不在此定義，除了Rule的定義外，允許配合Modeler事後綁訂
        ///  4.不干擾原型特性的延伸
        /// 以上功能便是意圖在此類型
        /// </summary>
        /// <param name="value"></param>
        public ValueAccessContext(IMemberValueRetriever value)
        {
            _sinkRegistry = new Dictionary<ValidationRule, IContextValueProvider>();
            _valueRetriever = value;
            // Holds the link's declared type until a TryRetrieve replaces it.
            ValueType = value.ValueType;
        }

        /// <summary>
        /// 訂製非原型的通用型別取值方式
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="sink"></param>
        public void RegisterValueSink(ValidationRule rule, IContextValueProvider sink)
        {
            // A second registration for the same rule is ignored, and the first sink stays.
            if (!_sinkRegistry.ContainsKey(rule)) _sinkRegistry.Add(rule, sink);
        }
        public IContextValueProvider GetSink(ValidationRule rule)
        {
            return _sinkRegistry.ContainsKey(rule) ? _sinkRegistry[rule] : null;
        }

        /// <summary>
        /// 若由IContextValueProvider的取值後變更取值型態時，可由本屬性取得
        /// </summary>
        public Type ValueType
        { get; private set; }

        /// <summary>
        /// 取值動作
        /// </summary>
        /// <param name="rule">執行此次取值的規則</param>
        /// <param name="target">取值標的</param>
        /// <param name="value">驗證標的：將於此附上取得的值</param>    
        /// <returns></returns>
        public bool TryRetrieve(ValidationRule rule, object target, out object value)
        {
            // Reset first, so an exception thrown from a sink leaves ValueType null instead of a
            // previous rule's type.
            ValueType = null;
            value = null;
            //取值來源訂製(可擴充非原型預設取值來源的部份)：能取值才是值來源，沒有值訂製也應視同取值成功；抽象處理的方式只能封閉
            //目前驗證程序知論target，此處不需再附帶定義target
            bool valueRetrieveResult = _valueRetriever.TryRetrieve(target, out value);
            //成功取值後再次附上ValueReadKey與Value，以準備使用Exporter訂制額外的取值標的
            IContextValueProvider provider = GetSink(rule);

            //Exporter未定義：值來源直接為物件本身，物件行態應可視為是Exporter的實作。
            if (provider == null) 
            {
                ValueType = _valueRetriever.ValueType;
                return valueRetrieveResult; 
            }

            /*
             * 聯結值讀取來源的訂製機制(可將物件的某些取值行為進行訂製，可讀屬性有三種)：
             *  有繼承類型的宣告物件：不提供Value的讀取，不補擴新屬性:ValueType
             *  其他型別(ValueType 無 or 未知)：提供Value的讀取，可以Value的新定值訂製取值來源標的與ValueType的新訂定
             *  
             * 兩個重要的關聯：
             * 1. ValidationRule.ExecutionPath(string)的定義
             *      保留依Field、Properety、Method的PartOfXXX標識
             * 2. 內定的規則如RangeRule、PatternRule所取得值的型別、與訂製取值來源標的的判斷影響
             */
            ValueReadContext context = new ValueReadContext(value, _valueRetriever.ValueType);
            
            //執行提供自行訂製並指定取值來源的方式
            provider.RetrieveValue(context);

            //邏輯檢查。若有值應以物件表現才是真正的值，不應僅以無值型別表現。反之，若僅有型別，則值仍為null
            if (context.NewValue == null && context.NewType == null)
            {
                // Thrown when the sink set neither NewValue nor NewType.
                throw new Exception("new value type is required.");
            }
            if (context.NewValue != null && context.NewType == null)
            {
                // The type is inferred from the new value: a sink that sets NewValue to the int 3
                // and no type yields ValueType Int32.
                context.NewType = context.NewValue.GetType();
            }

            //訂製後的值與型別應覆蓋原值回應於取值驗證程序中。有異動型別也提供查詢。
            value = context.NewValue;
            // The return value still reports the link's retrieval result. A sink therefore runs,
            // and can supply a value, even when retrieval failed and value was null.
            ValueType = context.NewType;

            //傳回結果
            return valueRetrieveResult;
        }
    }
}
