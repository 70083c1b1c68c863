/*
 * Defines the template item kinds and the factory that turns a node's type attribute into the
 * matching item class.
 */
using System.Xml;


namespace EnterpriseFramework.Security.TextTemplate.Types
{
    public enum TemplateType{
        //Current supported types
        Text        = 1,
        TSql        = 2,
        StaticProperty = 3,
        Variable    = 4,
    }

    public abstract class TextTemplateBase
    {
        public abstract bool HasSimpleValue();
        public abstract string Value{get;}
        public abstract TemplateType Type{get;}
        public abstract string[] Attributes{get;}
        
        public abstract string GetValue(string attrName);

        public static TemplateType ParseType(string type)
        {
            // Parsing ignores case, so 'tsql' yields TSql. An unknown name makes Enum.Parse throw
            // ArgumentException. A numeric string such as '9' parses to an undefined value.
            return (TemplateType)System.Enum.Parse(typeof(TemplateType), type, true);
        }
        
        public static TextTemplateBase Parse(XmlNode node)
        {
            // A null node, which Read reaches after the last sibling, gives null.
            if (node == null) return null;
            
            string strType = node.Attributes["type"].Value;
            if (strType == null) return null;
            
            TemplateType type = ParseType(strType);
            
            TextTemplateBase ret = null;

            // A value that matches no case, such as that undefined 9, leaves ret null.
            switch (type){
                case TemplateType.Variable:
                    ret = new Variable(node);
                    break;
                case TemplateType.StaticProperty:
                    ret = new StaticProperty(node);
                    break;
                case TemplateType.Text:
                    ret = new Text(node);
                    break;
                case TemplateType.TSql:
                    ret = new TSql(node);
                    break;
            }

            return ret;
        }
    }
}
