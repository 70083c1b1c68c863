/*
 * Loads a condition XML document and expands the children of its first criteria element into a
 * single string. Interpret calls Read repeatedly. Each Read moves _node through those children in
 * document order, parses the node into _current, and binds the caller's variable handler to
 * Variable nodes. Nodes with a simple value append their Value. A TSql node with continueOnNext
 * takes that many following nodes into its query text before it runs.
 */
using System;
using System.Text;
using System.Xml;

using EnterpriseFramework.Security.TextTemplate.Types;

namespace EnterpriseFramework.Security.TextTemplate
{
    public sealed class TextTemplateReader
    {
        private string _xml;
        private XmlDocument _doc;
        private XmlNode _node;
        private TextTemplateBase _current;
        private bool first = true;

        public TextTemplateReader(string xmlCondition)
        {
            try
            {
                _xml = xmlCondition;
                _doc = new XmlDocument();
                // With a null resolver, LoadXml does not fetch external DTDs or entities that the
                // XML refers to.
                _doc.XmlResolver = null;
                _doc.LoadXml(_xml);
            }
            catch(Exception ex)
            {
                throw new TextTemplateException("Could not load the condition as and Xml object.", ex){Condition = xmlCondition};
            }

            // The // path matches the first criteria element anywhere in the document, including
            // the root itself. Its children become the template items.
            _node = _doc.DocumentElement.SelectSingleNode("//criteria");
            if (_node == null)
                throw new TextTemplateException("Could not find the condition root element called 'criteria'", null){Condition = xmlCondition};
        }

        private bool Read(ICotextBasedVariableHandler vh)
        {
            // The first call steps down to the first child, and later calls step to the next
            // sibling. Neither first nor _node is ever reset, so one instance supports a single
            // pass.
            if (first)
            {
                _node = _node.FirstChild;
                first = false;
            }
            else
                _node = _node.NextSibling;
    
            _current = TextTemplateBase.Parse(CurrentXml);

            if (_current != null && _current.Type == TemplateType.Variable){
                (_current as Variable).SetValueHandler(vh);
            }

            // Returns false once the siblings run out. At that point Parse has also set _current
            // to null.
            return _node != null;
        }

        private XmlNode CurrentXml
        {
            get { return _node; }
        }

        private TextTemplateBase CurrentTemplate
        {
            get { return _current; }
        }

        public string Interpret(ICotextBasedVariableHandler variables)
        {
            try
            {
                StringBuilder result = new StringBuilder();
        
                while (Read(variables))
                {
                    // HasSimpleValue must run before Value, because TSql and StaticProperty load
                    // their attribute settings inside it.
                    if(CurrentTemplate.HasSimpleValue())
                        result.Append(CurrentTemplate.Value);
                    else{
                        if (CurrentTemplate.Type == TemplateType.TSql){
                            TSql sqlNode = CurrentTemplate as TSql;
                            // Example: with continueOnNext=1 and select 'SELECT a FROM t WHERE
                            // id=', a following Variable that yields 5 produces the query 'SELECT
                            // a FROM t WHERE id=5'. Nodes consumed this way add nothing to result
                            // on their own.
                            if (sqlNode.ContinueOnNext != 0){
                                StringBuilder sb = new StringBuilder();
                                sb.Append(sqlNode.Select);
                                for(int i = 0; i < sqlNode.ContinueOnNext; i++ ){
                                    Read(variables);
                                    if (CurrentTemplate.HasSimpleValue())
                                        sb.Append(CurrentTemplate.Value);
                                }
                                sqlNode.SetSelect(sb.ToString());
                                result.Append(sqlNode.Value);
                            }
                        }
                    }
                }
            
                return result.ToString();
            }
            catch (Exception e)
            {
                throw new TextTemplateException("Could not interpret the condition", e){Condition = _xml};
            }
        }
    }
}
