/*
 * Implements the four template item kinds, each reading its settings from the attributes of its
 * XML node. Text returns a literal, and Variable asks the bound handler for a value.
 * StaticProperty reads a dotted static property path through reflection. TSql runs a query and
 * renders one column as a quoted, comma-separated list. Each class's GetValue turns any failure
 * into null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Xml;
using System.Reflection;
using System.Text;

namespace EnterpriseFramework.Security.TextTemplate.Types
{
    
    public class Variable : TextTemplateBase
    {
        private XmlNode _node;
        private ICotextBasedVariableHandler _valueHandler;

        public Variable(XmlNode node)
        {
            _node = node;
        }

        /// <summary>
        /// Read calls this for every Variable node, so a null handler makes Interpret fail as soon
        /// as such a node appears.
        /// </summary>
        public void SetValueHandler(ICotextBasedVariableHandler vh){
            if (vh == null)
                throw new TextTemplateException("IVariableValueHandler is not set and the condition required the variable handler", null){Condition = _node.OuterXml};

            _valueHandler = vh;
        }

        public override bool HasSimpleValue()
        {
            return true;
        }

        public override string Value
        {
            get { return GetValue(Attributes[0]); }
        }

        public override TemplateType Type
        {
            get { return TemplateType.Variable; }
        }

        public override string[] Attributes
        {
            get { return new string[] { "value"}; }
        }

        public override string GetValue(string attrName)
        {
            try{
                // A missing handler, a missing value attribute or a handler that throws all yield
                // null, which StringBuilder.Append treats as empty.
                return _valueHandler.GetVariableValue(_node.Attributes[attrName].Value, createArguments());
            }catch{
                return null;
            }
        }

        /// <summary>
        /// Example: type='Variable' value='userId' scope='x' passes the name userId with args
        /// {type: Variable, scope: x}. Only the names listed in Attributes are left out.
        /// </summary>
        private IDictionary createArguments(){
            Hashtable htb = new Hashtable();

            foreach(XmlAttribute attr in _node.Attributes){
                if ( System.Array.IndexOf<string>(Attributes, attr.Name) != -1){
                    continue;
                }

                htb.Add(attr.Name, attr.Value);
            }

            return htb;
        }
    }

    public class StaticProperty : TextTemplateBase
    {
        private XmlNode _node;
        private string _typeName;
        private string _property;

        public StaticProperty(XmlNode node)
        {
            _node = node;
        }

        /// <summary>
        /// Caches the two attribute values that GetStaticPropertyValue reads, so Value depends on
        /// this method being called first.
        /// </summary>
        public override bool HasSimpleValue()
        {
            try{
                _typeName = GetValue(Attributes[0]);
                _property = GetValue(Attributes[1]);

                return true;
            }catch{
                return false;
            }
        }

        public override string Value
        {
            get { 
                object obj = GetStaticPropertyValue();
                // Any failure in the property walk leaves obj null, which renders as an empty
                // string.
                if (obj == null)
                    return "";
                else
                    return obj.ToString();
            }
        }

        public override TemplateType Type
        {
            get { return TemplateType.StaticProperty; }
        }

        public override string[] Attributes
        {
            get { return new string[] { "typeName", "property" }; }
        }

        public override string GetValue(string attrName)
        {
            try{
                return _node.Attributes[attrName].Value;
            }catch{
                return null;
            }
        }

        private object GetStaticPropertyValue()
        {
            // Throws when the type is not found, and this call sits outside the catch below.
            // Without an assembly name, Type.GetType searches only the calling assembly and the
            // core library.
            System.Type type = System.Type.GetType(_typeName, true);

            string properties = _property;
            PropertyInfo pi;
            object val = null;

            try{
                do{
                    // Splits off the first segment only: 'Now.Year' gives 'Now' and the remainder
                    // 'Year'.
                    string[] names = properties.Split(new char[] {'.'}, 2);
                    string propName = names[0];
                    string remainProperties;
                    if (names.Length > 1)
                        remainProperties = names[1];
                    else
                        remainProperties = null;

                    // While val is null, the property is looked up on the named type and read with
                    // a null target, that is, as a static property. Later segments use the runtime
                    // type of the previous value. For System.DateTime and 'Now.Year', DateTime.Now
                    // is read first, then its Year.
                    if (val == null)
                        pi = type.GetProperty(propName);
                    else
                        pi = val.GetType().GetProperty(propName);
                    
                    val = pi.GetValue(val, null);
                    properties = remainProperties;

                }while(properties != null);

            }catch{
                // A missing property leaves pi null, so every failure in the walk ends here as
                // null.
                val = null;
            }

            return val;
        }
    }

    public class Text : TextTemplateBase
    {
        private XmlNode _node;

        public Text(XmlNode node)
        {
            _node = node;
        }

        public override bool HasSimpleValue()
        {
            return true;
        }

        public override string Value
        {
            get { return GetValue(Attributes[0]); }
        }

        public override TemplateType Type
        {
            get { return TemplateType.Text; }
        }

        public override string[] Attributes
        {
            get { return new string[] { "value" }; }
        }

        public override string GetValue(string attrName)
        {
            try{
                return _node.Attributes[attrName].Value;
            }catch{
                return null;
            }
        }
    }

    public class TSql : TextTemplateBase
    {
        private XmlNode _node;
        private DataTable _resultTable;
        private string _select;
        private string _strCnn;
        private string _column;
        private bool _sp;
        /// <summary>
        /// Stays zero until HasSimpleValue reads the continueOnNext attribute.
        /// </summary>
        private int  _continueOnNext = 0;

        public TSql(XmlNode node)
        {
            _node = node;
        }

        public int ContinueOnNext {
            get {return _continueOnNext;}
        }

        /// <summary>
        /// Returns the raw select attribute, not the text stored by SetSelect. Interpret builds the
        /// joined query from it.
        /// </summary>
        public string  Select{
            get { return GetValue(Attributes[0]);}
        }

        public void SetSelect(string select){
            _select = select;
        }

        /// <summary>
        /// Loads all five settings and starts an empty result table. bool.Parse and int.Parse throw
        /// when sp or continueOnNext is missing, since GetValue then returns null. A nonzero
        /// continueOnNext returns false, so Interpret splices the following nodes into the query.
        /// </summary>
        public override bool HasSimpleValue()
        {
            _resultTable = new DataTable();

            _select     = GetValue(Attributes[0]);
            _strCnn     = GetValue(Attributes[1]);
            _column     = GetValue(Attributes[2]);
            _sp         = bool.Parse(GetValue(Attributes[3]));
            _continueOnNext = int.Parse(GetValue(Attributes[4]));

            if (_continueOnNext != 0)
                return false;
            else
                return true;
        }

        public override string Value
        {
            get { 
                SqlConnection cnn = null;

                try{
		            cnn = new SqlConnection(_strCnn);
		            // The adapter builds its own connection from the string, and Fill opens and
		            // closes it. The query run is _select, which SetSelect may have replaced.
		            SqlDataAdapter dr = new SqlDataAdapter(_select, _strCnn);
		            if (_sp) 
			            dr.SelectCommand.CommandType = CommandType.StoredProcedure;
		            else
			            dr.SelectCommand.CommandType = CommandType.Text;

		            dr.Fill(_resultTable);
                }catch(Exception ex){
                    throw new TextTemplateException("Can not execute the TSql node.", ex){Condition = _node.OuterXml};
                }

                StringBuilder ret = new StringBuilder();

		        // Example: the rows a and O'Neil give 'a','O''Neil'. Quotes are doubled, a null
		        // cell prints '', and no rows give an empty string.
		        for(int i = 0; i < _resultTable.Rows.Count; i++)
		        {
			        DataRow row = _resultTable.Rows[i];
			        ret.AppendFormat("'{0}'", row[_column].ToString().Replace("'", "''"));
			        if (i < _resultTable.Rows.Count - 1)
				        ret.Append(",");
		        }

                return ret.ToString();
            }
        }

        public override TemplateType Type
        {
            get { return TemplateType.TSql; }
        }

        public override string[] Attributes
        {
            get { return new string[] { "select", "connection", "column", "sp", "continueOnNext" }; }
        }
                
        public override string GetValue(string attrName)
        {
            try{
                return _node.Attributes[attrName].Value;
            }catch{
                return null;
            }
        }
    }
}
