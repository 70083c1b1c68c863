/*
 * Represents a typed schema property whose value is a T, exposed untyped through Value and
 * described by ObjectType as typeof(T).
 */
using System;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public class Property<T> : IProperty
    {
        public Property() { }
        /// <summary>
        /// Sets only the name and schema id; every other member keeps its default, so the value
        /// starts as default(T).
        /// </summary>
        public Property(string schemaName, long schemaId)
        {
            this.PropertySchema_Name = schemaName;
            this.PropertySchemaId = schemaId;
        }

        public bool IsCollection { get; set; }

        public long PropertySchemaId  {get;set;}
        public string PropertySchema_Name { get; set; }
        public T PropertySchema_Value
        {
            get;
            set;
        }

        /// <summary>
        /// Boxes value-type values; for a reference-type T that was never set, this returns null.
        /// </summary>
        public object Value
        {
            get
            {
                return this.PropertySchema_Value;
            }
        }
        public long PropertySchemaRef { get; set; }
        public Type ObjectType
        {
            get
            {
                return typeof(T);
            }
        }
        public Type ControlType { get; set; }

        public int PropertySchema_Sequence { get; set; }

        public string PropertySchema_Setting { get; set; }

        public string PropertySchema_ParentKey{ get; set; }

        public object PropertySchema_Tag { get; set; }
    }
}
