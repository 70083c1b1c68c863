/*
 * Represents a property whose value is a nested PropertyCollection rather than a scalar, so
 * properties can form a tree; child schemas are kept in a list that the constructor creates empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public class PropertyCollection:IProperty
    {      
        public List<IProperty> SchemaCollection { get; set; }
    
        public PropertyCollection()
        {
            this.SchemaCollection = new List<IProperty>();
        }

        public bool IsCollection { get; set; }
              
        public long PropertySchemaId {get;set;}        
        public string PropertySchema_Name { get; set; }       

        public string PropertySchema_ParentKey { get; set; }

        public PropertyCollection PropertySchema_Value
        {
            get;
            set;
        }
        public object PropertySchema_Tag = null;

        /// <summary>
        /// Returns the nested collection, not SchemaCollection, so a property with no nested value
        /// yields null here even when child schemas are listed.
        /// </summary>
        public object Value
        {
            get
            {
                return this.PropertySchema_Value;
            }
        }

        /// <summary>
        /// Fixed to this class whatever the nested value holds, unlike Property&lt;T&gt;, which
        /// reports T.
        /// </summary>
        public Type ObjectType
        {
            get {
                return typeof(PropertyCollection);
            }
        }
        public Type ControlType { get; set; }
        public long PropertySchemaRef { get; set; }

        public int PropertySchema_Sequence { get; set; }

        public string PropertySchema_Setting { get; set; }

        public string TargetTypeName { get; set; }

        public Type DTOType { get; set; }

        public Type BindableType { get; set; }
    }
}
