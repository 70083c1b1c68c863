/*
 * Describes search filters and turns them into query text or LINQ expressions. A FilterParameter
 * holds a key, one or two values and a FilterType. GetCondition and GetSQlCondition format it as a
 * condition string, and the first one prefixes the field with "it.". GetDynamicExpression instead
 * parses a System.Linq.Dynamic.Core lambda over a given element type, passing the values as the @0
 * and @1 parameters. EntityFilterDescriptor and ValueItem describe the fields and value lists a
 * filter can be built from, and FilterParameterUtils moves lists of filters to and from XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using DynamicExpression = System.Linq.Dynamic.Core.DynamicExpressionParser;

namespace Common.Work
{
    public class EntityFilterDescriptor
    {
        public String Description { get; set; }
        public String FieldName { get; set; }
        public String FieldType { get; set; }
        public Boolean IsEntityProperty { get; set; }
        public List<ValueItem> DataSource { get; set; }
        public String DisplayMember { get; set; }
        public String ValueMember { get; set; }


        public EntityFilterDescriptor()
        { }

        public EntityFilterDescriptor(String fieldName, String description, String fieldType, Boolean isEntityProperty)
            : this()
        {
            IsEntityProperty = isEntityProperty;
            FieldName = fieldName;
            FieldType = fieldType;
            Description = description;
        }
    }

    public class ValueItem
    {
        /// <summary>
        /// Typed as System.ValueType, so it holds any boxed struct rather than the name of a kind.
        /// </summary>
        public  ValueType ValueType { get; set; }
        public  object Value { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Only members marked DataMember take part in data-contract serialization. The XML helpers
    /// below use XmlSerializer, which works from public read/write properties instead.
    /// </summary>
    [DataContract]
    public class FilterParameter
    {
        public FilterParameter()
        { }

        public FilterParameter(string key, string value1, FilterType filterType, FilterOperator filterOperator, bool isEntityProperty)
            : this()
        {
            this.FilterType = filterType;
            this.Key = key;
            this.Value1 = value1;
            this.Operator = filterOperator;
            this.IsEntityProperty = isEntityProperty;
        }

        /// <summary>
        /// Value2 stays null unless this overload is used; only Between and NotBetween read it.
        /// </summary>
        public FilterParameter(string key, string value1, string value2, FilterType filterType, FilterOperator filterOperator, bool isEntityProperty)
            : this(key, value1, filterType, filterOperator, isEntityProperty)
        {
            this.Value2 = value2;
        }

        [DataMember]
        public String Key { get; set; }

        [DataMember]
        public Object Value1 { get; set; }

        [DataMember]
        public Object Value2 { get; set; }

        [DataMember]
        public FilterType FilterType { get; set; }

        [DataMember]
        public FilterOperator Operator { get; set; }

        [DataMember]
        public Boolean IsEntityProperty { get; set; }

        [DataMember]
        public ValueType ValueType { get; set; }

        /// <summary>
        /// Prefixes the field with "it.", the implicit parameter name in dynamic LINQ strings. For
        /// example, Age with Equal and Value1 30 gives "it.Age = 30". A null or empty field name
        /// throws.
        /// </summary>
        public string GetCondition(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) throw new ArgumentNullException();
            string key =string.Format("it.{0}", fieldName);
            return GetinnerCondition(key);
            
        }

        /// <summary>
        /// Uses the field name as given. For example, Name with BeginsWith and Value1 Ann gives
        /// "Name like 'Ann%'".
        /// </summary>
        public string GetSQlCondition(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) throw new ArgumentNullException();
            string key = fieldName;
            return GetinnerCondition(key);

        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its quoted literal, e.g. it's becomes
        /// it''s. Null stays null, and string.Format renders it as empty text.
        /// </summary>
        private static string EscapeLiteral(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Only the like-based cases quote and escape the value. Comparison cases insert Value1's
        /// text as is with no quotes added, so Equal with Value1 30 gives "x = 30". A FilterType
        /// with no case here returns an empty string.
        /// </summary>
        private string GetinnerCondition(string fieldNameExpr)
        {
            string conditionStr = string.Empty;

            switch (this.FilterType)
            {
                case FilterType.BeginsWith:
                    conditionStr = string.Format("{0} like '{1}%'", fieldNameExpr, EscapeLiteral(this.Value1));
                    break;

                case FilterType.Contains:
                    conditionStr = string.Format("{0} like '%{1}%'", fieldNameExpr, EscapeLiteral(this.Value1));
                    break;

                case FilterType.EndsWith:
                    conditionStr = string.Format("{0} like '%{1}'", fieldNameExpr, EscapeLiteral(this.Value1));
                    break;

                case FilterType.Equal:
                    conditionStr = string.Format("{0} = {1}", fieldNameExpr, this.Value1);
                    break;

                case FilterType.GreaterThan:
                    conditionStr = string.Format("{0} > {1}", fieldNameExpr, this.Value1);

                    break;

                case FilterType.GreaterThanOrEqualTo:
                    conditionStr = string.Format("{0} >= {1}", fieldNameExpr, this.Value1);
                    break;

                case FilterType.IsEmpty:
                    conditionStr = string.Format(" {0}= ''", fieldNameExpr);
                    break;

                case FilterType.IsNull:
                    conditionStr = string.Format("{0} is null", fieldNameExpr);
                    break;

                case FilterType.LessThan:
                    conditionStr = string.Format("{0} < {1}", fieldNameExpr, this.Value1);
                    break;

                case FilterType.LessThanOrEqualTo:
                    conditionStr = string.Format("{0} <= {1}", fieldNameExpr, this.Value1);
                    break;

                case FilterType.NotContains:
                    conditionStr = string.Format("{0} not like '%{1}%'", fieldNameExpr, EscapeLiteral(this.Value1));
                    break;

                case FilterType.NotEqual:
                    conditionStr = string.Format("{0} <> {1}", fieldNameExpr, this.Value1);
                    break;

                case FilterType.IsNotEmpty:
                    conditionStr = string.Format("{0} <> ''", fieldNameExpr);
                    break;

                case FilterType.IsNotNull:
                    conditionStr = string.Format("{0} is not null", fieldNameExpr);
                    break;
                case FilterType.Between:
                    // Both bounds are exclusive: Value1 1 and Value2 5 give "x > 1 and x<5", so 1
                    // and 5 themselves do not match.
                    conditionStr = string.Format("{0} > {1} and {0}<{2}", fieldNameExpr, this.Value1, this.Value2);
                    break;
                case FilterType.NotBetween:
                    conditionStr = string.Format("{0} > {1} or {0}<{2}", fieldNameExpr, this.Value2, this.Value1);
                    break;
                case FilterType.In:
                    // Value1's text goes inside braces with no quoting, e.g. "1,2,3" gives "x IN
                    // {1,2,3}". This is the only case that calls ToString on Value1 directly, so a
                    // null Value1 throws here.
                    conditionStr = string.Format("{0} IN ", fieldNameExpr) +  "{"  + Value1.ToString()+"}" ;
                    break;

            }

            return conditionStr;
        }

        /// <summary>
        /// The cast succeeds only when the parsed lambda's delegate type is exactly
        /// Func&lt;T,S&gt;. A FilterType with no case, such as In, yields null, and the cast passes
        /// the null through.
        /// </summary>
        public Expression<Func<T, S>> GetDynamicExpression<T, S>()
        {
            var resultExpr = this.GetDynamicExpression(typeof(T), typeof(S));
            return (Expression<Func<T, S>>)resultExpr;
        }

        public LambdaExpression GetDynamicExpression(Type itType, Type resultType)
        {
            LambdaExpression expr = null;
            string key = this.Key;

            switch (this.FilterType)
            {
                case FilterType.BeginsWith:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0}.StartsWith(@0)", key), this.Value1);
                    break;

                case FilterType.Contains:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0}.Contains(@0)", key), this.Value1);
                    break;

                case FilterType.EndsWith:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0}.EndsWith(@0)", key), this.Value1);
                    break;

                case FilterType.Equal:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} = @0", key), this.Value1);
                    break;

                case FilterType.GreaterThan:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} > @0", key), this.Value1);
                    break;

                case FilterType.GreaterThanOrEqualTo:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} >= @0", key), this.Value1);
                    break;

                case FilterType.IsEmpty:
                    // The empty and null checks pass a fixed "" or null as @0 and ignore Value1.
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} = @0", key), "");
                    break;

                case FilterType.IsNull:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} = @0", key), (object)null);
                    break;

                case FilterType.LessThan:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} < @0", key), this.Value1);
                    break;

                case FilterType.LessThanOrEqualTo:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} <= @0", key), this.Value1);
                    break;

                case FilterType.NotContains:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("!{0}.Contains(@0)", key), this.Value1);
                    break;

                case FilterType.NotEqual:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} != (@0)", key), this.Value1);
                    break;

                case FilterType.IsNotEmpty:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} != (@0)", key), "");
                    break;

                case FilterType.IsNotNull:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} != (@0)", key), (object)null);
                    break;
                case FilterType.Between:
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} > (@0) and {0}<(@1)", key), this.Value1, this.Value2);
                    break;
                case FilterType.NotBetween:
                    // With Value1 1 and Value2 5, values below 1 or above 5 match. The values 1
                    // and 5 themselves match neither this expression nor Between's.
                    expr = DynamicExpression.ParseLambda(itType, resultType, string.Format("{0} < (@0) or {0}>(@1)", key), this.Value1, this.Value2);
                    break;
               
            }

            return expr;
        }
    }

    public class FilterParameterUtils
    {
        /// <summary>
        /// Encodes the text as UTF-8 and reads it with DTD processing ignored and no resolver, so
        /// external entities are not fetched. The root must be the ArrayOfFilterParameter element
        /// that XmlSerializer writes for List&lt;FilterParameter&gt;; otherwise Deserialize throws
        /// InvalidOperationException.
        /// </summary>
        public static List<FilterParameter> DeSerializeXMLToFilterParameter(string xmlText)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] data = encoding.GetBytes(xmlText);
            MemoryStream stream = new MemoryStream(data);
            XmlSerializer serializer = new XmlSerializer(typeof(List<FilterParameter>));
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            List<FilterParameter> result = (List<FilterParameter>)serializer.Deserialize(XmlReader.Create(stream, settings));
            return result;
        }

        /// <summary>
        /// Writes indented UTF-8 XML. Any failure, including a null list, is written to the debug
        /// output and returns null instead of throwing.
        /// </summary>
        public static String SerializeObjectToXML(List<FilterParameter> item)
        {
            try
            {
                Type myType = item.GetType();

                XmlSerializer mySerializer = new XmlSerializer(myType);
                MemoryStream myStream = new MemoryStream();
                using (XmlTextWriter myWriter = new XmlTextWriter(myStream, Encoding.UTF8))
                {
                    myWriter.Formatting = Formatting.Indented;
                    mySerializer.Serialize(myWriter, item);
                    // Serialize flushes the writer, so ToArray sees the whole document before the
                    // using block ends.
                    myStream = (MemoryStream)myWriter.BaseStream;
                    Encoding enc = new UTF8Encoding();
                    string input = enc.GetString(myStream.ToArray());
                    myStream.Dispose();
                    return input;
                }
            }

            catch (Exception e)
            {
                System.Diagnostics.Debug.Write(e.ToString());
                return null;
            }
        }
    }
}
