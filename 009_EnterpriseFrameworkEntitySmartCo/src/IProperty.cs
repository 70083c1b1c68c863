/*
 * Describes one schema-defined property by its identity, name, order, settings and parent key,
 * plus a read-only current value and the runtime type that value has.
 */
using System;
using System.Runtime.CompilerServices;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public interface IProperty
    {
        long PropertySchemaId { get; set; }
        long PropertySchemaRef { get; set; }
        string PropertySchema_Name { get; set; }
        bool IsCollection { get; set; }
        Object Value { get; }
        Type ObjectType { get; }
        Type ControlType { get; set; }
        int PropertySchema_Sequence { get; set; }
        string PropertySchema_Setting { get; set; }
        string PropertySchema_ParentKey { get; set; }
    }
}
